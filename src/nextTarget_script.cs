/*
 * Shows the ranked player the current score must beat next. Start resets the play score and shows
 * rank index 49, and Update calls Check_NextTarget every frame to move the target up the table as
 * the score passes entries, refreshing the flag, name and score labels.
 */
using UnityEngine;

public class nextTarget_script : MonoBehaviour {

	public UILabel targetText;	
	public UILabel username;
	public UILabel userscore;
	public UITexture textureImg;
	public UISprite bkTextureImg;

	/// <summary>
	/// Index into netManager.Instance.m_RankInfo; the shown rank is this plus one, so 49 shows as
	/// 50.
	/// </summary>
	private int mTargetRank = 49;
	private void Disable () {
		targetText.renderer.enabled = false;
		username.renderer.enabled = false;
		userscore.renderer.enabled = false;
	}

	private void Enable () {
		targetText.renderer.enabled = true;
		username.renderer.enabled = true;
		userscore.renderer.enabled = true;
	}

	private void Check_NextTarget()	{
		if(BaseGame.GetPlayScore() < netManager.Instance.m_RankInfo[mTargetRank].miScore) return;

		// Walks toward index 0 and stops at the first entry still above the score: with entries
		// 49=1000, 48=1100, 47=1500 and a score of 1200, the target becomes 47, shown as 48. If
		// the score tops index 0, nothing changes.
		for(int i=mTargetRank;i>=0;i--)	{
			if(BaseGame.GetPlayScore() < netManager.Instance.m_RankInfo[i].miScore)	{
				mTargetRank = i ;

				Enable();
				setCountry(netManager.Instance.m_RankInfo[mTargetRank].miCountryCode);
				setNick(new string(netManager.Instance.m_RankInfo[mTargetRank].mStrNickName));
				setScore(netManager.Instance.m_RankInfo[mTargetRank].miScore+"");
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		BaseGame.SetPlayScore(0);
		mTargetRank = 49;

        setCountry(netManager.Instance.m_RankInfo[mTargetRank].miCountryCode);
        setNick(new string(netManager.Instance.m_RankInfo[mTargetRank].mStrNickName));
        setScore(netManager.Instance.m_RankInfo[mTargetRank].miScore + "");

		Check_NextTarget();
	}
    public void setCountry(int icode)
    {
		string strComntryCode = GameObject.Find("androidMng").GetComponent<androidMng>().get10IntTo2String(icode);

		UITexture text = textureImg.GetComponent<UITexture>();	
		Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
		text.material = mat;

		Texture2D tex = Resources.Load("flag/" + strComntryCode+"-hd") as Texture2D;
		if(tex == null)	{
			tex = Resources.Load("flag/default_country-hd") as Texture2D;
		}

		text.material.mainTexture = tex;
    }
    
    public void setNick(string name)
    {
		username.text = ((mTargetRank+1) + ". " + name);
    }
    
    public void setScore(string score)
    {
		// The score is parsed and regrouped, so 1234567 shows as 1,234,567.
		userscore.text = int.Parse(score).ToString("#,0") + "";
    }

	// Update is called once per frame
	void Update () 
	{		
		Check_NextTarget();
	}

}

/*
 * Shows last week's ranking result: the player's own rank and reward, and the top three entries
 * read from netManager's previous-rank data. Start registers Close as the back-key handler and
 * fills the panels. SetMyRank computes the reward and keeps it in fields until Close sends it to
 * the server. The server reply disconnects, refreshes the top item bar, destroys the popup and
 * then calls onWeeklyClose if it is set.
 */
using UnityEngine;

public class popup_weekly : MonoBehaviour
{
    /// <summary>
    /// Reward amounts set by SetMyRank and sent by Close; both stay 0 when the rank earns nothing.
    /// </summary>
    private int rewardCoin;
    private int rewardRuby;
    public UILabel	myRewardLabel;
    public UISprite	myChrSpr;
    public UISprite myPetSpr;
	public UILabel	myLevelLabel;
	public UISprite coinSpr;
	public UISprite rubySpr;
    public UISprite myRankSpr;
    public UILabel	myRankLabel;
    void SetMyRank()
    {
       
        // Ranks 1 to 3 show a rank sprite and a ruby reward; e.g. rank 2 gives rewardRuby 50 and
        // rewardCoin 0, and the coin icon is hidden.
        if (netManager.Instance.m_PrevMyRank <= 3)
        {
            myRankSpr.gameObject.SetActive(true);
            myRankSpr.spriteName = "ranking_text_" + netManager.Instance.m_PrevMyRank;
            myRankSpr.MakePixelPerfect();
            myRankLabel.gameObject.SetActive(false);
			coinSpr.gameObject.SetActive(false);
            
            rewardCoin = 0;
            switch (netManager.Instance.m_PrevMyRank)
            {
                case 1:
                    rewardRuby = 100; break;
                case 2:
                    rewardRuby = 50; break;
                case 3:
                    rewardRuby = 30; break;
                
            }

            myRewardLabel.text = string.Empty + rewardRuby;
        }
        else
        {
            myRankSpr.gameObject.SetActive(false);
            myRankLabel.gameObject.SetActive(true);
            myRankLabel.text = netManager.Instance.m_PrevMyRank.ToString();
            rubySpr.gameObject.SetActive(false);
            
           
            // Ranks 4 to 50 earn 10000 coins, shown as "10,000"; beyond 50 both icons are hidden
            // and the label is empty.
            if (netManager.Instance.m_PrevMyRank <= 50)
            {
                rewardCoin = 10000;
                rewardRuby = 0;
                myRewardLabel.text = rewardCoin.ToString("#,#");
            }
            else
            {
                coinSpr.gameObject.SetActive(false);
                rewardCoin = 0;
                rewardRuby = 0;
                myRewardLabel.text = string.Empty;
            }
        }

        // Sprite names are 1-based while the saved selection indexes are 0-based, so selectchr 0
        // shows hero_1.
        myChrSpr.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1).ToString();
        myChrSpr.MakePixelPerfect();
        myPetSpr.spriteName = "pet_" + (SaveLoad.instance.selectpet + 1).ToString();
        myPetSpr.MakePixelPerfect();

        myLevelLabel.text = string.Empty + SaveLoad.instance.Get_Level();
    }
    /// <summary>
    /// Loads a flag texture named from the country code converted by androidMng, falling back to
    /// the default flag when no resource matches, and gives it a new unlit transparent material.
    /// </summary>
    public void setCountryTexture(UITexture tex, int countryCode)
    {
        string country = GameObject.Find("androidMng").GetComponent<androidMng>().get10IntTo2String(countryCode);

        Material tmpMat = new Material(Shader.Find("Unlit/Transparent Colored"));
        tex.material = tmpMat;
        Texture2D texture = Resources.Load("flag/" + country + "-hd") as Texture2D;
        if (texture == null) texture = Resources.Load("flag/default_country-hd") as Texture2D;

        tex.material.mainTexture = texture;
    }
    void SetRank(int rank)
    {
        // Only the three top slots exist, named rank1 to rank3, so any other index is ignored.
        if (rank < 0 || rank > 2)
            return;
        
        string path = "rank" + (rank + 1);
        GameObject panel = GameObject.Find(path);
        UILabel scoreLabel = GameObject.Find(path + "_Score").GetComponent<UILabel>();
        UILabel nameLabel = GameObject.Find(path + "_Name").GetComponent<UILabel>();
        UISprite charSpr = GameObject.Find(path + "_Char").GetComponent<UISprite>();
        UISprite petSpr = GameObject.Find(path + "_Pet").GetComponent<UISprite>();
        UILabel levelLabel = GameObject.Find(path + "_Level").GetComponent<UILabel>();
        UITexture picTex = GameObject.Find(path + "_Picture").GetComponent<UITexture>();

        scoreLabel.text = netManager.Instance.m_PrevRankInfo[rank].miScore.ToString("#,#");
        // The nickname is stored as a char array and turned into a string here.
        nameLabel.text = string.Empty + new string(netManager.Instance.m_PrevRankInfo[rank].mStrNickName);
        charSpr.spriteName = "hero_" + (netManager.Instance.m_PrevRankInfo[rank].miCurChar + 1);
        charSpr.MakePixelPerfect();
        petSpr.spriteName = "pet_" + (netManager.Instance.m_PrevRankInfo[rank].miCurPet+1);
        petSpr.MakePixelPerfect();
        levelLabel.text = string.Empty + netManager.Instance.m_PrevRankInfo[rank].miUserLevel;

        setCountryTexture(picTex, netManager.Instance.m_PrevRankInfo[rank].miCountryCode);

        


    }
    void Start()
    {

        // Close is bound to the back key, so backing out also sends the reward.
        androidMng.Instance.Insert_ProcCancel(gameObject, "Close");
        SetMyRank();
        SetRank(0);
        SetRank(1);
        SetRank(2);
		
    }

    // Update is called once per frame
    void Update()
    {
    }

    void On_Ok()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        Close();
    }

    public delegate void delegateOnWeeklyClose();
    public delegateOnWeeklyClose onWeeklyClose;
    /// <summary>
    /// Sends the reward and drops the back-key handler; the popup is destroyed only in
    /// onUpdateMoney once the server replies.
    /// </summary>
    void Close()
    {
        netManager.Instance.onUpdateMoney2 = onUpdateMoney;
        netManager.Instance.Send_UpdateMoney(rewardRuby, rewardCoin, SaveLoad.instance.Get_Level());
        
        androidMng.Instance.Delete_ProcCancel();
        
    }

    private void onUpdateMoney(byte[] buff)
    {
        netManager.Instance.Disconnect();
        GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");

        Destroy(gameObject);

        // Destroy takes effect at the end of the frame, so this callback still runs.
        if (onWeeklyClose != null)
            onWeeklyClose();
    }

    void Set_Shared()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        //네이티브 공유하기코드	
        Util.Shared_picture();
    }
}

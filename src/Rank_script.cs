/*
 * Displays one ranking row, either a list entry or the player's own row, which is recognised by
 * the GameObject name "myRanking". Values arrive as strings or an int through the set methods,
 * mostly by SendMessage from Rank_panel, and each updates an NGUI label, sprite or texture. The
 * own row fills itself from netManager and SaveLoad in Start. Clicking the row opens a detail
 * panel built from the values currently shown.
 */
using UnityEngine;
using System;
using LitJson;

public class Rank_script : MonoBehaviour {
	public UISprite back;
	public UISprite star;
	public UISprite thumb_back;
	public UISprite userrank;
	public UISprite userchar;
	public UISprite userpet;
	
	public UILabel userlevel;
	public UILabel username;
	public UILabel userscore;
	public UILabel userRanking;
	public UITexture textureImg;	
	public UISprite isSend;
	public UIButton sendBtn;
	
	string kakaoID;
	
	int buttonType;
	int bFlag;
		
	/// <summary>
	/// Set in Start when an enclosing UIDraggablePanel exists; m_desiredBounds holds this row's
	/// widget bounds relative to that panel, computed once.
	/// </summary>
	UIPanel m_dragPannel;
	Bounds m_desiredBounds;
	

	void Awake(){
		
	}
	
	void Start () {	
		// The object name decides the row type here, in setRank and in OnBoxClick, so renaming the
		// own-entry object changes how it behaves.
		if( gameObject.name == "myRanking" )
		{
			Debug.Log("Country : " + SaveLoad.instance.countryCode.ToString());
			setCountry(netManager.Instance.m_LoginUser.miCountryCode.ToString());
			setNick(new string(netManager.Instance.m_LoginUser.mStrNickName));
			setChar(netManager.Instance.m_MyRankInfo.miCurChar.ToString());		
			setPet(netManager.Instance.m_MyRankInfo.miCurPet.ToString());		
			setScore(netManager.Instance.m_MyRankInfo.miMyScore.ToString());
			userrank.enabled = false;		
			userRanking.text = string.Empty;
			setLevel (SaveLoad.instance.Get_RankLevel().ToString());
		}
		else if( gameObject.name == "myRanking_FB" )
		{
		}
		
		UIDraggablePanel dragPanel= NGUITools.FindInParents<UIDraggablePanel>(gameObject);		
		if( dragPanel != null )
		{
			m_dragPannel = dragPanel.panel;
			m_desiredBounds = NGUIMath.CalculateRelativeWidgetBounds(m_dragPannel.transform, transform);
		}
		else
		{
			Debug.LogError("can't found draggablePanel");
		}	
	}
	
	/// <summary>
	/// Reached through SendMessage from Rank_panel.makeList even though it is private; shows the
	/// locally saved character, pet and level instead of the server values.
	/// </summary>
	void setMyRank(){
		setChar(SaveLoad.instance.Get_RankChar().ToString());		
		setPet(SaveLoad.instance.Get_RankPet().ToString());		
		setLevel(SaveLoad.instance.Get_Level().ToString());	
	}
	
	/// <summary>
	/// Runs only after Start has found a draggable panel; each frame it works out how far this
	/// row's bounds lie outside the panel's clip area and compares that with the row height.
	/// </summary>
	void Update () {
		if( m_dragPannel != null )
		{
			Vector2 constOffset  =  m_dragPannel.CalculateConstrainOffset(m_desiredBounds.min, m_desiredBounds.max);			
			if( Mathf.Abs(constOffset.y) > m_desiredBounds.size.y )
			{
			}

		}	
	}
	
	/// <summary>
	/// Turns the row's visual parts on or off together; the send button and the isSend marker are
	/// not included.
	/// </summary>
	void IsShow( bool flag)
	{
		userrank.gameObject.SetActive(flag);
		userchar.gameObject.SetActive(flag);
		userpet.gameObject.SetActive(flag);
		userlevel.gameObject.SetActive(flag);
		username.gameObject.SetActive(flag);
		userscore.gameObject.SetActive(flag);
		userRanking.gameObject.SetActive(flag);
		textureImg.gameObject.SetActive(flag);		
		back.gameObject.SetActive(flag);				
		star.gameObject.SetActive(flag);								
		
	}
	
	/// <summary>
	/// name must be a decimal integer, or int.Parse throws. The converted code selects
	/// "flag/&lt;code&gt;-hd" in Resources, falling back to the default flag when nothing loads.
	/// Each call creates a new material.
	/// </summary>
	public void setCountry(string name){

		String country = GameObject.Find("androidMng").GetComponent<androidMng>().get10IntTo2String(int.Parse (name));
		UITexture	texture= textureImg.GetComponent<UITexture>();

		Material material = new Material (Shader.Find ("Unlit/Transparent Colored"));
		texture.material= material;
		
		Texture2D tex2D= (Texture2D)Resources.Load("flag/"+country+"-hd");
		if( tex2D == null ) tex2D= (Texture2D)Resources.Load("flag/default_country-hd");		
		texture.material.mainTexture= tex2D;
	}
	
	public void setNick(string name){
		username.text = name;
	}
	
	/// <summary>
	/// Sprite numbers are one-based, e.g. "0" selects "hero_1"; a non-numeric string makes
	/// int.Parse throw.
	/// </summary>
	public void setChar(string charNum){
		userchar.spriteName = "hero_" + (int.Parse(charNum)+1);
		userchar.MakePixelPerfect();
	}
	
	/// <summary>
	/// Same one-based mapping as setChar, e.g. "2" selects "pet_3".
	/// </summary>
	public void setPet(string petNum){
		userpet.spriteName = "pet_" + (int.Parse(petNum)+1);
		userpet.MakePixelPerfect();
	}
	
	/// <summary>
	/// List rows get a zero-based index and show rank+1. The own-entry row gets its rank from the
	/// server and shows it as given. The first three places use a sprite instead of text.
	/// </summary>
	public void setRank(int rank){
		if (gameObject.name == "myRanking"){
			if(rank>0 && rank<=3){
				userrank.spriteName = "ranking_text_"+rank;
				userrank.enabled = true;
				userRanking.enabled = false;
			}
			else{
				userrank.enabled = false;
				userRanking.enabled = true;
				userRanking.text = rank.ToString();

				// Longer numbers get a narrower x scale: up to 3 digits keep the current scale, 4
				// digits use 22, 5 use 18, 6 use 14 and longer use 12. For example, rank 12345
				// gets 18.
				Vector3 localScale = userRanking.transform.localScale;
				if( userRanking.text.Length < 4 ){ userRanking.transform.localScale = localScale;}
				else if( userRanking.text.Length < 5 ){ userRanking.transform.localScale = new Vector3(22,localScale.y,localScale.z);}
				else if( userRanking.text.Length < 6 ){ userRanking.transform.localScale = new Vector3(18,localScale.y,localScale.z);}
				else if( userRanking.text.Length < 7 ){ userRanking.transform.localScale = new Vector3(14,localScale.y,localScale.z);}
				else userRanking.transform.localScale = new Vector3(12,localScale.y,localScale.z);
			}
		}
		else {
			// The rank is zero-based here: indices 0 to 2 show the sprites for places 1 to 3, and
			// index 9 shows the text "10".
			if(rank<3){
				userrank.spriteName = "ranking_text_"+(rank+1);
				userrank.enabled = true;
				userRanking.enabled = false;
			}
			else{
				userrank.enabled = false;
				userRanking.enabled = true;
				userRanking.text = (rank+1)+"";
				Vector3 localScale = userRanking.transform.localScale;
				if( userRanking.text.Length < 4 ){ userRanking.transform.localScale = localScale;}
				else if( userRanking.text.Length < 5 ){ userRanking.transform.localScale = new Vector3(22,localScale.y,localScale.z);}
				else if( userRanking.text.Length < 6 ){ userRanking.transform.localScale = new Vector3(18,localScale.y,localScale.z);}
				else if( userRanking.text.Length < 7 ){ userRanking.transform.localScale = new Vector3(14,localScale.y,localScale.z);}
				else userRanking.transform.localScale = new Vector3(12,localScale.y,localScale.z);
			}
			
			// Odd indices, which are displayed places 2, 4, 6 and so on, tint the background grey.
			if(rank%2 == 1 && gameObject.name != "myRanking"){
				back.color = new Color(0.7f,0.7f,0.7f,1f);
			}
		}
	}	
	

	/// <summary>
	/// The exact string "0" shows "No score"; any other value is parsed and grouped, e.g. "1234567"
	/// becomes "1,234,567" using the current culture's separator.
	/// </summary>
	public void setScore(string score){
		if (score == "0")
		{
			userscore.text = "No score";
		}
		else 
		{
			userscore.text = int.Parse(score).ToString("#,#")+string.Empty;
		}
	}
	
	/// <summary>
	/// A level of "0" is displayed as 1.
	/// </summary>
	public void setLevel(string level){
		if( level == "0" )
		{	level = "1";
		}
		
		userlevel.text = level;
	}
	
	/// <summary>
	/// The row counts as the player's own when it is the own-entry row or its shown nickname equals
	/// the login nickname. The detail panel gets the displayed text and sprite names, so it shows
	/// the formatted score, such as "No score", rather than the raw number.
	/// </summary>
	private void OnBoxClick() {
		bool isMe = false;
		if( gameObject.name == "myRanking" || new string(netManager.Instance.m_LoginUser.mStrNickName) == username.text )
		{
			isMe = true;
		}
		
		GameObject panel = (GameObject)Instantiate(  (GameObject)Resources.Load("prefabs/020_RankInfo_Panel"));
		RankDetailInfo script = panel.GetComponent<RankDetailInfo>();
		script.Show_panel(username.text,userlevel.text,userscore.text,userchar.spriteName,userpet.spriteName,textureImg.GetComponent<UITexture>().mainTexture,isMe);
	}
}

/*
 * Drives a ranking screen. It builds a pool of 50 row objects under an NGUI grid, then fetches
 * country and world rankings from netManager in two chained requests. It fills the rows from
 * netManager's rank arrays for the current mode. Rows and the own-entry row are updated only
 * through name-based SendMessage calls, so each receiving method must keep its name and parameter
 * type. Once the world list arrives, a chain of callbacks runs the weekly gift check, then
 * optionally a weekly popup and a save request, and finally the daily gift check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Facebook;
using Facebook.MiniJSON;

public class Rank_panel : MonoBehaviour {
	public GameObject rank_prefabs;
	public GameObject loading;
	
	string kakaoData;
	float loadTime = 0f;
	/// <summary>
	/// Set false while requests are in flight and true in onRankList; RankUpdateShow does nothing
	/// until then, so a mode switch before the data arrives only changes Rank_mode.
	/// </summary>
	public bool isLoaded = false;	
	/// <summary>
	/// Row components created in Start, indexed like the netManager rank arrays (0 to 49).
	/// </summary>
	List<Rank_script> rankList;
	
		
	public UIDraggablePanel mPanel;
	public UIGrid mGrid;
	
	/// <summary>
	/// Chooses which netManager arrays makeList reads; it is changed only through the set*Rank
	/// methods.
	/// </summary>
	MODE_RANK Rank_mode;
	/// <summary>
	/// Row for the player's own entry; it gets the same messages as the list rows, plus setMyRank.
	/// </summary>
	public GameObject Myrank;
	
	public MODE_RANK GetRankMode() { return Rank_mode;}
	
	/// <summary>
	/// Choosing the mode already shown returns early, so the scroll position is kept and the rows
	/// are not rebuilt.
	/// </summary>
	public void  setLevelRank() {
		if (Rank_mode == MODE_RANK.NATIONAL) return;
		
		Rank_mode = MODE_RANK.NATIONAL;
		
		mPanel.ResetPosition();
		
		RankUpdateShow();
	}
	
	public void  setWorldRank(){
		if (Rank_mode == MODE_RANK.WORLD) return;
		
		Rank_mode = MODE_RANK.WORLD;
		
		mPanel.ResetPosition();
		
		RankUpdateShow();
	}
	
	void setFacebookRank() {
		if (Rank_mode == MODE_RANK.FACEBOOK) return;		
		
		Rank_mode = MODE_RANK.FACEBOOK;
		
		mPanel.ResetPosition();
		
		RankUpdateShow();
	}
	
	void Start () {
		loading.SetActive(true);
		// The spinner turns 360 degrees per second in an endless loop and stays visible until
		// onRankList hides it.
		iTween.RotateAdd(loading,iTween.Hash("z",360,"time",1,"easeType","linear","looptype","loop"));
		
		BaseGame.rank_panel = this;
		isLoaded =false;
		
		rankList = new List<Rank_script>();
		rankList.Clear();

		// Each row sits 76 units below the previous one and gets a zero-padded four-digit name,
		// e.g. i = 7 gives "rankList0007".
		for (int i=0; i< 50; i++) {
			GameObject rank_list = (GameObject)Instantiate(rank_prefabs);
			Rank_script rankScript = rank_list.GetComponent<Rank_script>();
			rank_list.transform.parent = mGrid.transform;
			rank_list.transform.localPosition = new Vector3 (0f, -i*76, 0f);
			
			rank_list.name = "rankList" + string.Format("{0:0000}",i);			
										
			// Placeholder values: setScore turns "0" into "No score", and setLevel shows "0" as
			// level 1.
			rank_list.SendMessage("setRank",i,SendMessageOptions.DontRequireReceiver);
			rank_list.SendMessage("setScore", "0",    SendMessageOptions.DontRequireReceiver);
			rank_list.SendMessage("setNick", string.Empty,    SendMessageOptions.DontRequireReceiver);
			rank_list.SendMessage("setChar", "0",   SendMessageOptions.DontRequireReceiver);		
			rank_list.SendMessage("setPet", "0",      SendMessageOptions.DontRequireReceiver);	
			rank_list.SendMessage("setCountry", "0",      SendMessageOptions.DontRequireReceiver);
			rank_list.SendMessage("setLevel", "0",      SendMessageOptions.DontRequireReceiver);
			
			rankList.Add(rank_list.GetComponent<Rank_script>());
		}


		// Calling both setters leaves the mode at WORLD; neither builds rows yet because isLoaded
		// is still false.
		setLevelRank();
		setWorldRank();
		RequestRank();

	}
	
	public void RankUpdateShow()
	{
		if( isLoaded == false ) return;
		
		makeList();
	}

	/// <summary>
	/// Starts a two-step fetch: the country list reply triggers the world list request, and only
	/// the second reply marks the data as loaded.
	/// </summary>
	public void RequestRank()
	{
		isLoaded = false;
		loading.SetActive(true);
			
		netManager.Instance.onCountryRankList = new netManager.delegateReceiveBuff(this.onCountryRankList);
		netManager.Instance.Send_CountryRankList();	
	}
	
	/// <summary>
	/// The buffer is not read here; makeList later reads the country results from m_CountryRankInfo
	/// and m_MyCountryRankInfo.
	/// </summary>
	void onCountryRankList(byte[] buff)
	{
		netManager.Instance.onRankList = new netManager.delegateReceiveBuff(this.onRankList);
		netManager.Instance.Send_RankList();
	}


	/// <summary>
	/// Last step of the fetch: hides the spinner, draws the rows for the current mode, starts the
	/// gift checks and requests an interstitial ad.
	/// </summary>
	void onRankList(byte[] buff)
	{
		loading.SetActive(false);
		isLoaded = true;

		makeList();
		
		Check_WeeklyGift();

		androidMng.Instance.ADMOB_RequestInterstitial();			
	}
	
	/// <summary>
	/// Shows the daily gift panel when more than 24 hours have passed since the saved daily gift
	/// time, e.g. 25.5 hours qualifies but exactly 24 does not; otherwise it closes the network
	/// connection.
	/// </summary>
	void Check_DailyGift()
	{
 		TimeSpan dtd = DateTime.Now - SaveLoad.instance.dailygiftTime;
 		float fTotalHour =  (float)dtd.TotalHours;

		bool showDaily = false;

		if( fTotalHour > 24 )
		{
			showDaily = true;
		}

		if( showDaily )
		{
			GameObject dailyPanel = (GameObject)Instantiate(  (GameObject)Resources.Load("prefabs/208_DailyPanel"));
			dailyPanel.name = "208_DailyPanel";
		}
		else
		{
			netManager.Instance.Disconnect();
		}
	}	

	/// <summary>
	/// Reached after the weekly popup closes and the save request answers, so the daily check
	/// follows the weekly one in both branches of Check_WeeklyGift.
	/// </summary>
	void onSaveData(byte[] buff)
	{
		Check_DailyGift();
	}

	void onWeeklyClose()
	{
		netManager.Instance.onSaveData = new netManager.delegateReceiveBuff(this.onSaveData);
		netManager.Instance.Send_SaveData();		
	}

	/// <summary>
	/// Opens the weekly panel and gives it onWeeklyClose, which continues the chain when the popup
	/// is closed.
	/// </summary>
	void onCheckPrevRank(byte[] buff)
	{
		GameObject weeklyPanel = (GameObject)Instantiate(  (GameObject)Resources.Load("prefabs/210_WeeklyPanel"));
		weeklyPanel.name = "210_WeeklyPanel";

		popup_weekly panel= weeklyPanel.gameObject.GetComponent<popup_weekly>();
		panel.onWeeklyClose = new popup_weekly.delegateOnWeeklyClose(this.onWeeklyClose);		
	}
	
	/// <summary>
	/// The saved week is advanced before the request is sent, so each new week value triggers the
	/// weekly popup once, even if later steps fail.
	/// </summary>
	void Check_WeeklyGift()
	{
		int week = netManager.Instance.CalcWeek();
		if( SaveLoad.instance.Get_PreWeek() < week )	
		{
			SaveLoad.instance.Set_PreWeek(week);

			netManager.Instance.onCheckPrevRank = new netManager.delegateReceiveBuff(this.onCheckPrevRank);
			netManager.Instance.Send_CheckPrevRank();
		}
		else
		{
			Check_DailyGift();
		}
	}	
	
	void Update () {
	}
	
	void Destroy(){
	}
	
	/// <summary>
	/// Copies netManager data for the current mode into Myrank and the 50 rows. A row whose
	/// nickname array is empty is skipped and keeps what it showed before, such as the placeholders
	/// from Start or an entry from the other mode.
	/// </summary>
	void makeList(){

		if(Rank_mode == MODE_RANK.WORLD){			
			Myrank.SendMessage("setRank",netManager.Instance.m_MyRankInfo.miMyRank,SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setScore", netManager.Instance.m_MyRankInfo.miMyScore.ToString(),    SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setNick",new string(netManager.Instance.m_LoginUser.mStrNickName),    SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setCountry", netManager.Instance.m_LoginUser.miCountryCode.ToString());
			
			// Sent last; it sets the character, pet and level from locally saved data, replacing
			// the values Rank_script.Start loaded from the server.
			Myrank.SendMessage("setMyRank", null, SendMessageOptions.DontRequireReceiver);	
			
			// make Result 
			for( int i = 0; i < 50; i++)
			{
				// Index i is passed zero-based; Rank_script.setRank adds one for display.
				if( netManager.Instance.m_RankInfo[i].mStrNickName.Length > 0 )
				{
					GameObject obj = rankList[i].gameObject;
					if( obj != null )
					{
						obj.SendMessage("setRank",i,SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setScore", netManager.Instance.m_RankInfo[i].miScore.ToString(),    SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setNick", new string(netManager.Instance.m_RankInfo[i].mStrNickName) ,    SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setChar", netManager.Instance.m_RankInfo[i].miCurChar.ToString(),   SendMessageOptions.DontRequireReceiver);		
						obj.SendMessage("setPet", netManager.Instance.m_RankInfo[i].miCurPet.ToString(),      SendMessageOptions.DontRequireReceiver);		
						obj.SendMessage("setCountry", netManager.Instance.m_RankInfo[i].miCountryCode.ToString(),      SendMessageOptions.DontRequireReceiver);	
						obj.SendMessage("setLevel", netManager.Instance.m_RankInfo[i].miUserLevel.ToString(),      SendMessageOptions.DontRequireReceiver);							
					}
				}
			}
		}
		else if( Rank_mode == MODE_RANK.NATIONAL)
		{
			Myrank.SendMessage("setRank",netManager.Instance.m_MyCountryRankInfo.miMyRank,SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setScore", netManager.Instance.m_MyCountryRankInfo.miMyScore.ToString(),    SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setNick",new string(netManager.Instance.m_LoginUser.mStrNickName),    SendMessageOptions.DontRequireReceiver);
			Myrank.SendMessage("setCountry", netManager.Instance.m_LoginUser.miCountryCode.ToString());
			
			Myrank.SendMessage("setMyRank", null, SendMessageOptions.DontRequireReceiver);
			
			for( int i = 0; i < 50; i++)
			{
				// Same per-row copy as the world branch, read from the country arrays instead.
				if( netManager.Instance.m_CountryRankInfo[i].mStrNickName.Length > 0 )
				{
					GameObject obj = rankList[i].gameObject;
					if( obj != null )
					{
						obj.SendMessage("setRank",i,SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setScore", netManager.Instance.m_CountryRankInfo[i].miScore.ToString(),    SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setNick", new string(netManager.Instance.m_CountryRankInfo[i].mStrNickName) ,    SendMessageOptions.DontRequireReceiver);
						obj.SendMessage("setChar", netManager.Instance.m_CountryRankInfo[i].miCurChar.ToString(),   SendMessageOptions.DontRequireReceiver);		
						obj.SendMessage("setPet", netManager.Instance.m_CountryRankInfo[i].miCurPet.ToString(),      SendMessageOptions.DontRequireReceiver);		
						obj.SendMessage("setCountry", netManager.Instance.m_CountryRankInfo[i].miCountryCode.ToString(),      SendMessageOptions.DontRequireReceiver);	
						obj.SendMessage("setLevel", netManager.Instance.m_CountryRankInfo[i].miUserLevel.ToString(),      SendMessageOptions.DontRequireReceiver);							
					}
				}
			}
		
		}			
		else if( Rank_mode == MODE_RANK.FACEBOOK )
		{
			
		}
	}
}

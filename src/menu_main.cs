/*
 * Drives the main menu panel: treasure map points with a count-up effect, the paddle count and
 * refill timer, the selected hero and pet with a partner-pet icon, a countdown to the weekly rank
 * reset, and buttons that hand work to GameManager. Init must run before Update, since Update
 * reads mGameController every frame. Set_MainMenu draws everything from SaveLoad and BaseGame, and
 * Update then keeps the timers, paddle count and point animation current while not in game mode.
 */
using UnityEngine;
using System;

public class menu_main : MonoBehaviour
{
	private GameObject mGameController;
	private GameObject mTarget;
	
	public tk2dTextMesh _treasure_text;
	public UISprite _treasure_slider;

	/// <summary>
	/// While true, Update calls Set_Treasure each frame to move the shown points one step.
	/// </summary>
	private bool	bisAppear;
	/// <summary>
	/// Points currently shown; they trail SaveLoad.instance.treasure_point during the count-up.
	/// </summary>
	private int	nPrev_Point;
	
	public GameObject Rank_Prefabs;
	private GameObject[] Rank_List;

	int rank_index;
	int	rank_maxcount;
	
	private bool isLoaded;
	private bool mbTry;
	
	private bool mbTryGenBlock;
	private long mlTryGenBlockTime;
	
	public Rank_panel rankPannel;
	
	//randking
	private DateTime startDateTime;
	private bool requestRank = false;

	public UIButton Btnoption;
	public UIButton Btntreasure;
	public UIButton Btnmail;
	
	public UIButton Btngamestart;
	
	public UIButton Btnhero;
	public UIButton Btnpet;
	public UIButton Btnpaddle;
	
	public UILabel treasure_count;
	public UILabel	rankReset_time;
	public UILabel paddle_time;
	public UILabel paddle_count;
	
	public UISprite paddle;
	public UISprite hero;
	public tk2dSprite pet;
	
	public UISprite btn_herotext;
	public UISprite btn_pettext;
	public UISprite btn_starttext;
	
	//LastQuest
	public UISprite	friendsship_icon;
	public GameObject	friendsship_Obj;
	
	/// <summary>
	/// Each label uses a sprite named for the current language and falls back to the _en sprite
	/// when the atlas has none by that name; MakePixelPerfect then sizes it to the chosen sprite.
	/// </summary>
	private void setButtonTxt() {
		btn_starttext.spriteName = "but_txt_start_"+SaveLoad.instance.Get_LangName();
		UIAtlas.Sprite sd = btn_starttext.atlas.GetSprite(btn_starttext.spriteName);
		if(sd == null) {
			btn_starttext.spriteName = "but_txt_start_en";
		}
		btn_starttext.MakePixelPerfect();
		
		btn_herotext.spriteName = "but_txt_hero_"+SaveLoad.instance.Get_LangName();
		sd = btn_herotext.atlas.GetSprite(btn_herotext.spriteName);
		if(sd == null) {
			btn_herotext.spriteName = "but_txt_hero_en";
		}
		btn_herotext.MakePixelPerfect();
		
		btn_pettext.spriteName = "but_txt_pet_"+SaveLoad.instance.Get_LangName();
		sd = btn_pettext.atlas.GetSprite(btn_pettext.spriteName);
		if(sd == null) {
			btn_pettext.spriteName = "but_txt_pet_en";
		}
		btn_pettext.MakePixelPerfect();
	}

	// Use this for initialization
	void Start ()
	{
		Util.Move_Panel (GameObject.FindGameObjectWithTag ("LOADING_ICON"), false);
		isLoaded = false;
		mbTry = false;
		mbTryGenBlock = false;
		mlTryGenBlockTime = 0;

		//rank하고 기간초기화
		startDateTime = DateTime.Now;
		requestRank = false;

		setButtonTxt();
	}

	public void Init ()
	{
		mGameController = GameObject.FindGameObjectWithTag ("GameController");
		
		// The flag is cleared first, so the review panel is made only once each time the flag is
		// set.
		if( BaseGame.isReview )
		{
			BaseGame.isReview = false;
			GameObject obj = Instantiate(Resources.Load ("prefabs/00_Review_Panel")) as GameObject;
			
			obj.gameObject.name = "reviewPanel";
		}

		if( SaveLoad.instance.treasure_count == 0 )
			treasure_count.text = string.Empty;
		else
			treasure_count.text = "+"+SaveLoad.instance.treasure_count.ToString();
	}

	// New Chapter

	private void onConnect()
	{
	}

	private void onGift(int count)
	{
		BaseGame.mMailCount = count;
		
		isLoaded = true;
	}

	public void SetTarget (GameObject obj)
	{

	}

	/// <summary>
	/// Set_MainChr runs before Set_MainPet loads the saved pet into BaseGame, so its partner check
	/// uses the earlier selection; Set_MainPet repeats the check once the pet is set.
	/// </summary>
	public void Set_MainMenu ()
	{
		Set_Login ();
		Set_Paddle ();
		Set_MainChr ();
		Set_MainPet ();
	}

	private void UpdateRankingDate ()
	{
		DayOfWeek dayOfWeek = DayOfWeek.Monday;
		int hour = 0;

		DateTime dateTime = DateTime.Now;


		DateTime nextResetDatetime = new DateTime (dateTime.Year, dateTime.Month, dateTime.Day, hour, 0, 0);
		// Steps forward from today's midnight a day at a time until it lands on a Monday.
		for (; nextResetDatetime.DayOfWeek != dayOfWeek; nextResetDatetime = nextResetDatetime.AddDays(1)) {
		}

		// This is only true when today is Monday, because that midnight has then already passed.
		// If the menu opened before it, requestRank is set. The target then moves to the following
		// Monday, so Monday 23:30 gives 6 days 0 hours 30 minutes.
		if (dateTime > nextResetDatetime) {
			if (startDateTime < nextResetDatetime && !requestRank) {
				requestRank = true;
			}

			nextResetDatetime = nextResetDatetime.AddDays (1);
				
			for (; nextResetDatetime.DayOfWeek != dayOfWeek; nextResetDatetime = nextResetDatetime.AddDays(1)) {
			}
		}

		TimeSpan subTime = nextResetDatetime.Subtract (dateTime);
		// Shows whole days, else whole hours, else mm:ss; 4 days 9 hours left gives "4 Day", and
		// 30 minutes left gives "30:00".
		if (subTime.Days > 0) {
			rankReset_time.text = subTime.Days.ToString () + " Day";
		} else if (subTime.Hours > 0) {
			rankReset_time.text = subTime.Hours.ToString () + " Hour";
		} else {
			rankReset_time.text = subTime.Minutes.ToString ("00") + ":" + subTime.Seconds.ToString ("00");
		}
		
	}
	
	// Update is called once per frame.
	void Update ()
	{
		// Nothing on this panel updates during play.
		if( mGameController.GetComponent<GameManager>().GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_GAME )
			return;

		//	rank time
		UpdateRankingDate ();
			
		// The refill timer text only advances in the main menu submode.
		if( mGameController.GetComponent<GameManager>().GetCurSubMode() == ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU )
		{
			paddle_time.text = Util.Update_Paddle();
		}

		// 감소/ 증가 되는 연출 때문에 현재 점수를 표시해줄 기본 점수와 증감GAP를 이용해 증가시켜본다.
		// calc point
		if( bisAppear == true )
			Set_Treasure ();
		
		// The count is refreshed every frame, and the check after it replaces the timer text with
		// "max" once paddles reach BaseGame.paddle_Max, in any submode.
		paddle_count.text = "+"+SaveLoad.instance.Get_Paddle().ToString();
		if( SaveLoad.instance.Get_Paddle() >= BaseGame.paddle_Max )
			paddle_time.text = "max";
		
	}

	private void onConnectGenBlock()
	{
	}
	

	private void onSaveData( byte[]	buff )
	{
		netManager.Instance.Disconnect();
	}
	
	/// <summary>
	/// Only ret 1 is applied. The returned count becomes the paddle total, the save is made with
	/// onSaveData set so the network link is closed when saving finishes, and then the paddle icon
	/// is redrawn.
	/// </summary>
	private void onGenBlock(int ret, int count) {
		if( ret == 1 )
		{
			SaveLoad.instance.paddle = count;
			
			netManager.Instance.onSaveData = onSaveData;
			SaveLoad.instance.Save_Data ();
			Set_Paddle ();
		}
	}

	/// <summary>
	/// Sets the count-up baseline to the saved points and draws them; 37 points reads (37/100) with
	/// the slider at 0.37.
	/// </summary>
	private void Set_Login ()
	{
		nPrev_Point = SaveLoad.instance.treasure_point;
			
		_treasure_text.text = string.Format("TREASURE MAP POINT({0}/100)", nPrev_Point);
		_treasure_text.Commit();
		_treasure_slider.fillAmount = nPrev_Point / 100.0f;
		
	}
	
	// 포인트 지급 연출용.
	private void Confirm_Login ()
	{
		bisAppear = true;
		Set_Treasure ();
	}
		
	private void Set_MainChr() {
		hero.spriteName = "hero_"+(BaseGame.GetSelect_chr()+1);
		hero.MakePixelPerfect();
		
		int i;
		// Checks both partner-pet slots of the selected hero. A match shows that slot's icon and
		// breaks, which leaves i below 2.
		for (i = 0; i < 2; i++) {
			if (DataManager.instance.HeroMain_partnerpet [BaseGame.GetSelect_chr (), i] == BaseGame.GetSelect_pet ()) {
				friendsship_Obj.SetActive (true);
				friendsship_icon.spriteName = DataManager.instance.HeroMain_partnerpetIcon [BaseGame.GetSelect_chr (), i];
				friendsship_icon.MakePixelPerfect ();
				break;
			}
		}
		
		// i reaches 2 only when neither slot matched, so the icon is hidden.
		if (i == 2) {
			friendsship_Obj.SetActive (false);
		}

	}

	private void Set_MainPet() {
		BaseGame.SetSelect_pet (SaveLoad.instance.selectpet);
		
		// -1 means no pet. Its sprite is hidden, and the friendship icon keeps whatever
		// Set_MainChr set.
		if (BaseGame.GetSelect_pet () == -1) {
			pet.renderer.enabled = false;
		} else {
			pet.renderer.enabled = true;
			pet.SetSprite ("pet_" + (BaseGame.GetSelect_pet () + 1));
			
			int i;
			for (i = 0; i < 2; i++) {
				if (DataManager.instance.HeroMain_partnerpet [BaseGame.GetSelect_chr (), i] == BaseGame.GetSelect_pet ()) {
					friendsship_Obj.SetActive (true);
					friendsship_icon.spriteName = DataManager.instance.HeroMain_partnerpetIcon [BaseGame.GetSelect_chr (), i];
					friendsship_icon.MakePixelPerfect ();
					break;
				}
			}
			
			if (i == 2) {
				friendsship_Obj.SetActive (false);
			}
		}
	}
	
	private void Set_Paddle() {
		if( SaveLoad.instance.Get_Paddle () > 0 )
			paddle.spriteName = Get_IconName (1);
		else
			paddle.spriteName = Get_IconName (0);
		
		paddle.MakePixelPerfect();
		paddle_count.text = "+"+SaveLoad.instance.Get_Paddle ().ToString();
	}
	
	private void Set_Treasure() {
		// Each call draws nPrev_Point and then raises it. Going from 40 toward 43, the frames show
		// 40, 41, 42 and 43, and the next call finds 44 above 43 and stops the effect.
		if(nPrev_Point > SaveLoad.instance.treasure_point)
		{
			//더이상 지급이 없으면 그냥 빠진다.
			bisAppear = false;
			return;
		}
		
		_treasure_text.text = string.Format("TREASURE MAP POINT({0}/100)", nPrev_Point);
		_treasure_text.Commit();
		_treasure_slider.fillAmount = nPrev_Point / 100.0f;
		
		nPrev_Point ++;
	}
	
	/// <summary>
	/// Hero index 0 with _index 1 gives "bar_icon_1_on"; an _index of 0 gives the _off name.
	/// </summary>
	private string Get_IconName(int _index) {
		return "bar_icon_" + (BaseGame.GetSelect_chr () + 1) + ((_index == 0) ? "_off" : "_on");
	}
	
	// Buff 구입후 트레져맵 점수 갱신
	public void Update_TreasurePoint ()
	{
		_treasure_text.text = string.Format("TREASURE MAP POINT({0}/100)", SaveLoad.instance.treasure_point);
		_treasure_text.Commit();
		_treasure_slider.fillAmount = SaveLoad.instance.treasure_point / 100.0f;
		
		if( SaveLoad.instance.treasure_count == 0 )
			treasure_count.text = string.Empty;
		else
			treasure_count.text = "+"+SaveLoad.instance.treasure_count.ToString();
	}
	
	///<summary>
	/// 우편을 다시 불러옴.
	///</summary>
	private void ReloadGift ()
	{
		isLoaded = false;
		mbTry = false;
	}
	
	///<summary>
	/// 게임센터를 연다.
	/// 
	///</summary>
	private void OpenGPGS() {
		// The panel is looked up by the name Unity gives an instantiated copy, so calling this
		// while the panel is open closes it, and the button acts as a toggle.
		GameObject gpgs = null;
		gpgs = GameObject.Find ("207_gpgs_panel(Clone)");
		
		if( gpgs == null ) {
			gpgs = Instantiate( Resources.Load("prefabs/207_gpgs_panel") ) as GameObject;
			gpgs.gameObject.transform.parent = this.transform;
		}
		else
		{
			CloseGPGS();
		}
	}

	private void CloseGPGS()
	{
		GameObject gpgs = GameObject.Find ("207_gpgs_panel(Clone)");
		if (gpgs != null)
		{
			GameObject.DestroyObject(gpgs);
		}	
	}
	
	private void Btn_FreeRuby ()
	{

	}
	
	///<summary>
	/// 보물맵 버튼 클릭했을때.
	/// 
	///</summary>
	private void TreasureButtonClick()
	{
		// Each button handler plays the select sound and then hands off to the GameManager
		// component on the object named "GameManager".
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		GameObject.Find ("GameManager").GetComponent<GameManager> ().Set_Treasure ();
	}
	///<summary>
	/// 옵션 버튼을 클릭했을때.
	/// 
	///</summary>
	private void OptionButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find ("GameManager").GetComponent<GameManager> ().Set_Option ();

	}
	///<summary>
	/// 우편 버튼을 클릭했을때.
	/// 
	///</summary>
	private void MailButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		// Keeps the prefab's x and y but sets z to -58 under this panel, then registers the
		// panel's "closeMail" method with androidMng.
		GameObject gift = Instantiate( Resources.Load("prefabs/019_Mail_Panel") ) as GameObject;
		gift.gameObject.transform.parent = this.transform;
		gift.gameObject.transform.localPosition = new Vector3 (gift.gameObject.transform.localPosition.x, gift.gameObject.transform.localPosition.y, -58.0f);
		
		androidMng.Instance.Insert_ProcCancel (gift, "closeMail");
	}

 	///<summary>
	/// 상점 버튼을 클릭했을때.
	/// 
	///</summary>
	private void PaddleButtonClick() 
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find ("GameManager").GetComponent<GameManager>().Show_Pad ();
	}

	///<summary>
	/// hero 버튼을 클릭했을때.
	/// 
	///</summary>
	private void HeroButtonClick() 
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        GameObject.Find ("GameManager").GetComponent<GameManager>().Set_Chracter ();
	}

	///<summary>
	/// 패트 버튼을 클릭했을때.
	/// 
	///</summary>
	private void PetButtonClick() 
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find ("GameManager").GetComponent<GameManager> ().Set_Pet ();
	}
	
	///<summary>
	/// 게임시작 버튼을 클릭했을때.
	/// 
	///</summary>
	private void StartButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find ("GameManager").GetComponent<GameManager>().Set_GameItem ();
	}

}

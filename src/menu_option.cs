/*
 * Runs the options panel: music, effect and push toggles stored as 0 or 1 in SaveLoad, FB login
 * and logout, a two-page help popup, and the language choice. Init points the exit button at this
 * object. Start draws help page 1, registers Set_OptionBack with androidMng, marks the saved
 * language's cursor and refreshes every toggle. Choosing a language saves with onSaveData set to
 * reload the main menu, while closing clears onSaveData before saving and then destroys the panel.
 */
using UnityEngine;

public class menu_option : MonoBehaviour {

	private GameObject mGameController;
	
	public tk2dSprite login_facebook;
	public tk2dSprite option_music;
	public tk2dSprite option_effect;
	public tk2dSprite option_speed;
	private UISprite	option_speed_btn;
	public tk2dSprite option_push;
	private tk2dTextMesh option_app_version;
	private tk2dButton preLangBtn;

	public GameObject howTo;

	private long mUserId;

	/// <summary>
	/// Current help page, which cycles between 1 and 2.
	/// </summary>
	private int helpNum = 1;
	
	private void viewHowTo(){
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		howTo.GetComponent<Popup_basic> ().Show ();
		howTo.transform.localPosition = new Vector3 (10.0f, 10.0f, -50.0f);
	}

	/// <summary>
	/// Looks up the help sprites by name on each call. When SetSprite returns false because no
	/// localized sprite exists, the _en sprite is used instead.
	/// </summary>
	private void setHelpSprite(int helpno){
			
		tk2dSprite howTopic = GameObject.Find ("howTopic").GetComponent<tk2dSprite>();
		tk2dSprite howToImg = GameObject.Find ("howToImg").GetComponent<tk2dSprite>();
		
		bool success = howToImg.SetSprite ("image_help_"+helpno+"_"+SaveLoad.instance.Get_LangName());

		if (!success)
			howToImg.SetSprite ("image_help_"+helpno+"_en");

		tk2dSprite howToNext = GameObject.Find ("howToNextTxt").GetComponent<tk2dSprite>();

		// Page 1 shows the topic and a Next label; page 2 hides the topic and shows Back.
		if(helpno==1)
		{
			howTopic.renderer.enabled=true;
			success = howToNext.SetSprite ("but_txt_next_"+SaveLoad.instance.Get_LangName());
			if (!success)
				howToNext.SetSprite ("but_txt_next_en");
		}
		else
		{
			howTopic.renderer.enabled=false;
			success = howToNext.SetSprite ("but_txt_back_"+SaveLoad.instance.Get_LangName());
			if (!success)
				howToNext.SetSprite ("but_txt_back_en");
		}

	}

	private void nextHelp(){

		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);

		helpNum++;
		// Pages go 1, 2, 1, because reaching 3 wraps back to 1.
		if (helpNum==3)
			helpNum=1;

		setHelpSprite (helpNum);
	}

	// Use this for initialization
	void Start () {
		setHelpSprite (1);

		// Set_OptionBack removes this androidMng entry when the panel closes.
		androidMng.Instance.Insert_ProcCancel (this.gameObject, "Set_OptionBack");
		
		Set_LangAllDisable ();
		// Any code other than the five listed cases marks the us cursor.
		switch( (SaveLoad._eCountryCode)SaveLoad.instance.Get_LangCode()) {
		case SaveLoad._eCountryCode.kr:
			GameObject.Find("08_lang_kr_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		case SaveLoad._eCountryCode.jp:
			GameObject.Find("08_lang_jp_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		case SaveLoad._eCountryCode.du:
			GameObject.Find("08_lang_du_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		case SaveLoad._eCountryCode.fr:
			GameObject.Find("08_lang_fr_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		case SaveLoad._eCountryCode.ru:
			GameObject.Find("08_lang_ru_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		default:
			GameObject.Find("08_lang_us_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
			break;
		}
		
		Set_Option ();
		
		option_app_version = GameObject.Find ("09_option_app_version").GetComponent<tk2dTextMesh>();
		option_app_version.text = "Ver 1.1.18";
		option_app_version.Commit ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Init ()
	{
		mGameController = GameObject.FindGameObjectWithTag ("GameController");

		GameObject findObj = GameObject.Find ("30_option_exit");
		// The exit button's messages are sent to this panel.
		findObj.GetComponent<tk2dButton> ().targetObject = this.gameObject;
	}

	/// <summary>
	/// 옵션뒤로가기 버튼
	/// </summary>
	private void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Set_OptionBack ();
	}

	private void Set_OptionBack()
	{
		// Clearing onSaveData first keeps a handler left by a language change from reloading the
		// main menu on this save. The panel is destroyed only after Save_Data has been called.
		netManager.Instance.onSaveData = null;
		SaveLoad.instance.Save_Data ();
		GameObject.Destroy(this.gameObject);
		androidMng.Instance.Delete_ProcCancel ();
	}
	
	public void Set_Option () {
		
		Update_FacebookLogin ();
		Update_Music ();
		Update_Effect ();
		Update_Push_Notify ();
	}

	private void howToPlay()
	{
	}

	private void Set_FacebookLogin () {
		
		// When logged in, this logs out and shows the logged-out sprite at once. Otherwise it
		// shows the loading icon and starts a login, and LoginCallback later hides the icon.
		if (FB.IsLoggedIn) {
			FB.Logout();
			login_facebook.SetSprite ("option_txt_12");
		} else {
			Util.Move_Panel (GameObject.FindGameObjectWithTag ("LOADING_ICON"), true);
			
			FB.Login("email,publish_actions", LoginCallback);
			
		}
		
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
	}

	/// <summary>
	/// Runs the same way for an error, a cancel or a success, so the login sprite is refreshed and
	/// the loading icon hidden in every case; the outcome is only logged.
	/// </summary>
	void LoginCallback(FBResult result) {
		if (result.Error != null)
			Debug.Log ("LoginCallback  Error Response:\n" + result.Error);
		else if (!FB.IsLoggedIn) {
			Debug.Log ("LoginCallback  Login cancelled by Player");
		} else {
			Debug.Log ("LoginCallback  Login was successful!");
		}
		
		Update_FacebookLogin ();
		Util.Move_Panel (GameObject.FindGameObjectWithTag ("LOADING_ICON"), false);
	}
	
	private void Update_FacebookLogin () {
		if (FB.IsLoggedIn) {
			login_facebook.SetSprite ("option_txt_13");
		} else {
			login_facebook.SetSprite ("option_txt_12");
		}
	}

	private void Set_Music () {
		// Flips between 0 and 1. Update_Music then shows the new state, and main music is paused
		// at 0 or resumed at 1.
		SaveLoad.instance.option_sound = (SaveLoad.instance.option_sound == 0) ? 1 : 0;
		Update_Music ();
		
		if( SaveLoad.instance.option_sound == 0 )
		{
			BaseGame.sound.Pause_MainPlay ();
		}
		else
		{
			BaseGame.sound.Reaume_MainPlay ();
		}
		
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
	}

	private void Update_Music () {
		// The stored flag is the index, so only 0 and 1 are valid: 0 shows option_txt_8 and 1
		// shows option_txt_7. Effect and push use the same table.
		string[] arr_Msg ={ "option_txt_8","option_txt_7"};
		
		option_music.SetSprite (arr_Msg [SaveLoad.instance.option_sound]);
	}

	private void Set_Effect () {
		// The same 0/1 flip as Set_Music, but playback is not touched.
		SaveLoad.instance.option_effect = (SaveLoad.instance.option_effect == 0) ? 1 : 0;
		Update_Effect ();
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);

	}
	private void Update_Effect () {
		string[] arr_Msg ={ "option_txt_8","option_txt_7"};
		
		option_effect.SetSprite (arr_Msg [SaveLoad.instance.option_effect]);
	}

	private void Set_Push_Notify () {
		SaveLoad.instance.option_push = (SaveLoad.instance.option_push == 0) ? 1 : 0;
		Update_Push_Notify ();
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);

	}
	private void Update_Push_Notify () {
		string[] arr_Msg ={ "option_txt_8","option_txt_7"};
		
		option_push.SetSprite (arr_Msg [SaveLoad.instance.option_push]);
	}

	private void Set_Logout()
	{
	}
	
	private void onLogoutComplete()
	{

	}


	private void onConnectLogout()
	{
	}
	
	private void onLogout()
	{
		// Sends Undo to the GameController, then a reset mode change through mGameController,
		// which Init must have set.
		GameObject.FindGameObjectWithTag ("GameController").SendMessage ("Undo");
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);

		mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_RESET, ChangeModeOption.SUB_MODE.NULL));
	}
	
	/// <summary>
	/// Every cursor is hidden first, so only one shows once a Check_Lang method enables its own.
	/// </summary>
	private void Set_LangAllDisable () {
		GameObject.Find("08_lang_kr_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
		GameObject.Find("08_lang_jp_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
		GameObject.Find("08_lang_us_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
		GameObject.Find("08_lang_du_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
		GameObject.Find("08_lang_fr_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
		GameObject.Find("08_lang_ru_cursor").GetComponent<tk2dButton>().renderer.enabled = false;
	}

	///<summary>
	/// 영어버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_US() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_us_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}

	///<summary>
	/// 언어 영어로 변경.
	/// 
	///</summary>
	private void Set_Lang_US() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_US ();

		// Each Set_Lang method follows this order: mark the cursor, store the code, set onSaveData
		// so the finished save reloads the main menu through GameManager, save, then tell the
		// title panel to change its image for the new country code.
		SaveLoad.instance.Set_LangCode (1962963712);
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}


	///<summary>
	/// 한국어버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_KR() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_kr_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}
	
	///<summary>
	/// 언어 한국어로 변경.
	/// 
	///</summary>
	private void Set_Lang_KR() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_KR ();
		
		
		SaveLoad.instance.Set_LangCode (1795191296);
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}
	
	///<summary>
	/// 일본어버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_JP() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_jp_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}
	
	///<summary>
	/// 언어 일본어로 변경.
	/// 
	///</summary>
	private void Set_Lang_JP() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_JP ();
		
		
		SaveLoad.instance.Set_LangCode (1778413568);
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}

	///<summary>
	/// 독일버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_DU() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_du_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}
	
	///<summary>
	/// 언어 독일로 변경.
	/// 
	///</summary>
	private void Set_Lang_DU() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_DU ();
		
		SaveLoad.instance.Set_LangCode (0x499602D3); // 1234567891
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}
	
	///<summary>
	/// 프랑스버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_FR() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_fr_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}
	
	///<summary>
	/// 언어 프랑스으로 변경.
	/// 
	///</summary>
	private void Set_Lang_FR() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_FR ();
		
		SaveLoad.instance.Set_LangCode (0x499602D2); // 1234567890
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}
	
	///<summary>
	/// 러시아버튼 체크.
	/// 
	///</summary>
	private void Check_Lang_RU() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		
		Set_LangAllDisable ();
		GameObject.Find("08_lang_ru_cursor").GetComponent<tk2dButton>().renderer.enabled = true;
	}
	
	///<summary>
	/// 언어 러시아로 변경.
	/// 
	///</summary>
	private void Set_Lang_RU() {
		// 버튼부터 활성화하여 준다.
		Check_Lang_RU ();
		
		SaveLoad.instance.Set_LangCode (0x499602D5); // 1234567893
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data ();
		
		GameObject.Find("001_Title_Panel(Clone)").SendMessage("Change_TitleImage2CountryCode");
	}

	private void onSaveData( byte[]	buff )
	{
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameManager>().ReloadMainMenu ();
	}

}

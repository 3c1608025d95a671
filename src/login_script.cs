/*
 * Runs the title screen's login sequence as the Start_Login coroutine. Each network step installs
 * a reply callback that sets a flag, sends the request and then yields frame by frame until that
 * flag flips. It checks the server version, logs in and, for a login code other than 1 or 2,
 * registers a nickname and logs in again. It then checks the time and loads save data with a
 * timeout and a limited number of retries. Start picks a day or night title background and scales
 * it for the screen before launching the coroutine.
 */
using UnityEngine;
using System.Collections;

public class login_script : MonoBehaviour
{
	public gameIdInput m_gameIdInput;
	
	public GameObject day_blackBg;
	public GameObject lormelinLogo;

	private tk2dSprite title_sprite;

	/// <summary>
	/// Each bRecv flag is cleared before its request is sent and set only by the matching callback,
	/// which ends that step's wait loop.
	/// </summary>
	public bool bRecvCheckNotify = false;
	bool bRecvLoginUser = false;
	bool bInputOk = false;
	bool bRecvCheckNickName = false;
	bool bRecvRegistUser = false;
	bool bRecvLoadData = false;
	bool bRecvSaveData = false;
	bool bRecvCheckTime = false;

	/// <summary>
	/// Step counter written at each stage of Start_Login.
	/// </summary>
	int nLoginProcess = 0;
	/// <summary>
	/// Set when registration succeeds; if data loading later fails, such a user first sends a save
	/// before retrying.
	/// </summary>
	bool bRegistUser = false;
	private bool m_bLoginError = true;
	private bool bg_day = true;

	void Awake(){

	}
	IEnumerator Init(){

		yield return new WaitForSeconds(2.0f);

		GameObject mGameController = GameObject.FindGameObjectWithTag("GameController");
		mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.NULL));
	}

	////////////////////

	private void onCheckNotify(byte[] buff){
		// A newer server version than the client's opens the update panel, but login still
		// continues.
		if(netManager.Instance.m_iServerVersion > netManager.m_iCurVersion)
		{
			GameObject popup = (GameObject)Instantiate((GameObject)Resources.Load("prefabs/201_UpdatePanel"));
		}
		bRecvCheckNotify = true;
	}

	private void onLoginUserNew(byte[] buff){
		bRecvLoginUser = true;
	}

	private void onInputOk(){
		bInputOk = true;
	}

	private void onCheckNickName(byte[] buff){
		bRecvCheckNickName = true;
	}

	private void onRegistUser(byte[] buff){
		bRecvRegistUser = true;
	}

	private void onLoadData(byte[] buff){
		bRecvLoadData = true;
		// Hands the received bytes to SaveLoad to fill the save data.
		SaveLoad.instance.onLoadData(buff);
	}

	private void onSaveData(byte[] buff){
		bRecvSaveData = true;
	}

	private void onCheckTime(byte[] buff){
		bRecvCheckTime = true;
	}

	IEnumerator Start_Login()
	{
		Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
		androidMng.Instance.Read_C2DM();

		bRecvCheckNotify = false;

		netManager.Instance.onCheckNoti = onCheckNotify;
		netManager.Instance.Send_CheckNoti();
		nLoginProcess = 1;
		while(!bRecvCheckNotify)
		{
			yield return null;
		}

		nLoginProcess = 2;

		// SaveLoad is initialised only after the notice reply and before the login request.
		SaveLoad.instance.Init();
		SaveLoad.instance.Set_LangCode(GameObject.Find("androidMng").GetComponent<androidMng>().Get_LanguageCode());
		// Repeats login until the server returns 1. Code 2 disconnects and quits; any other code
		// runs nickname entry and registration, then logs in again.
		while(true)
		{
			bRecvLoginUser = false;
			netManager.Instance.onLoginUserNew2 = onLoginUserNew;
			netManager.Instance.Send_LoginUserNew();	//기존네트웍+ 수정된 로긴.

			nLoginProcess = 3;
			while(!bRecvLoginUser)
			{
				yield return null;
			}

			nLoginProcess = 4;
			if(netManager.Instance.m_LoginUser.miRet == 1)	// 첫 로그인
			{
				break;
			}
			else if(netManager.Instance.m_LoginUser.miRet == 2)	// 중복 로그인
			{
				netManager.Instance.Disconnect();
				Application.Quit();
				yield break;
			}
			else
			{
				bool bDuplicateNickname = false;					// 중복 닉네임
				nLoginProcess = 4;

				gameIdInput idInputPanel;
				// Shows a fresh input panel each round; after a refused name, Set_Text is told the
				// name was a duplicate.
				while(true)
				{
					Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
					// 닉네임 입력칸이 나타난다.
					idInputPanel = (gameIdInput)Instantiate(m_gameIdInput);
					idInputPanel.gameObject.name = "idIputPanel";
					yield return null;

					if(bDuplicateNickname)
					{
						idInputPanel.Set_Text( bDuplicateNickname );
					}

					idInputPanel.onInputOk = onInputOk;
					nLoginProcess = 5;

					bInputOk = false;
					while(!bInputOk)
					{
						Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
						yield return null;
					}
					Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);

					nLoginProcess = 6;
					// An empty name skips the server check and is refused.
					netManager.Instance.m_retCheckNickName = 0;
					if(idInputPanel.inputid.text.Length > 0)
					{
						bRecvCheckNickName = false;
						netManager.Instance.onCheckNickName = onCheckNickName;
						netManager.Instance.Send_CheckNickName(idInputPanel.inputid.text);

						nLoginProcess = 7;
						while(!bRecvCheckNickName)
						{
							Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
							yield return null;
						}
					}
					Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
					nLoginProcess = 8;
					// Only a server result of 1 accepts the name; anything else, including the
					// preset 0 for an empty name, destroys the panel and asks again.
					if(netManager.Instance.m_retCheckNickName == 1)
					{
						break;
					}

					nLoginProcess = 9;
					bDuplicateNickname = true;

					Destroy(idInputPanel.gameObject);				//풀립업의 입력화면이 사라진다.
					Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
					yield return null;
				}



				Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
				nLoginProcess = 10;
				bRecvRegistUser = false;
				netManager.Instance.onRegistUser = onRegistUser;
				// The panel is destroyed only after its text has been sent for registration.
				netManager.Instance.Send_RegistUser(idInputPanel.inputid.text);
				Destroy(idInputPanel.gameObject);

				nLoginProcess = 11;
				while(!bRecvRegistUser)
				{
					Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
					yield return null;
				}
				Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);

				nLoginProcess = 12;
				if(netManager.Instance.m_retRegistUser == 1)
				{
					bRegistUser = true;
				}
			}
		}

		netManager.Instance.onCheckTime = onCheckTime;
		netManager.Instance.Send_CheckTime();

		while(!bRecvCheckTime)
		{
			yield return null;
		}


		Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
		nLoginProcess = 12;

		int tryNum = 10;
		while(true)
		{
			nLoginProcess = 13;
			bRecvLoadData = false;
			netManager.Instance.onLoadData = onLoadData;
			netManager.Instance.Send_LoadData();
			
			// Each load attempt waits at most 5 seconds; a timeout sets the result to 0, which
			// counts as a failed load.
			float fTime_SendLoad = Time.time;
			while(!bRecvLoadData)
			{
				if( fTime_SendLoad + 5.0f < Time.time )
				{
					netManager.Instance.m_retLoadData = 0;
					break;
				}
				yield return null;
			}
	
			Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
			nLoginProcess = 14;
			if(netManager.Instance.m_retLoadData != 0)
			{
				break;
			}
			else
			{
				if(bRegistUser)
				{
					bRecvSaveData = false;
					netManager.Instance.onSaveData = onSaveData;
					netManager.Instance.Send_SaveData();
					
					nLoginProcess = 15;
					while(!bRecvSaveData)
					{
						yield return null;
					}
					nLoginProcess = 16;
				}
				// tryNum starts at 10 and is tested before decrementing, so quitting happens on
				// the eleventh failed load.
				if(tryNum-- <= 0)
					Application.Quit();
			}
		}

		Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
		nLoginProcess = 17;

		GameObject mGameController = GameObject.FindGameObjectWithTag("GameController");
		mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.NULL));

		nLoginProcess = 18;
		netManager.Instance.Disconnect();

		androidMng.Instance.ADMOB_ShowInterstitial();
		
		Util.Move_Panel( GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		
		Util.Notice();
	}

	void Start () {
		day_blackBg.SetActive(true);
		lormelinLogo.SetActive(false);		
		
		// Hours 6 through 17 use the day title image; other hours use night.
		if( System.DateTime.Now.Hour >= 6 && System.DateTime.Now.Hour < 18 )
			bg_day = true;
		else
			bg_day = false;
		
		title_sprite = GameObject.Find("00_titleback").GetComponent<tk2dSprite>();

		if(bg_day)			
			title_sprite.SetSprite("title_day");
		else if(!bg_day)			
			title_sprite.SetSprite("title_night");
		
		// Stretches the background vertically above screen size 16 and slightly at 16; at 13 or
		// below, the final branch replaces this with a horizontal stretch.
		if(BaseGame.screenSize > 16)
		{
			GameObject.Find("00_titleback").transform.localScale = new Vector3(1.0f, 1.185f, 1.0f);
		}
		else if(BaseGame.screenSize == 16)
		{
			GameObject.Find("00_titleback").transform.localScale = new Vector3(1.0f, 1.105f, 1.0f);
		}
		else
		{
			GameObject.Find("00_titleback").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		if( BaseGame.screenSize <= 13 )
		{
			GameObject.Find("00_titleback").transform.localScale = new Vector3(1.12f, 1.0f, 1.0f);
		}
		

		StartCoroutine(Start_Login());
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
	}
}

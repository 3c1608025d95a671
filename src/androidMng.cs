/*
 * Bridges the game to the Android activity and to Google Play Games, and routes the back key.
 * Start attaches the thread, takes the current activity through UnityPlayer, reads device id,
 * country and language from it, then creates the cancel lists. Until then those lists are null,
 * and every cancel method does nothing or returns 0, -1 or null. Instance finds or creates one
 * persistent component. The cancel lists act as a stack of object and message pairs: Update pops
 * the newest on Escape outside the GAME state, and opens the exit panel when the stack is empty.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class androidMng : MonoBehaviour {

	AndroidJavaClass _AndroidJC;
	AndroidJavaObject _AndroidpluginObj;
	public static androidMng shared;

	bool m_bInitGPGS;
	int m_iCountryCode;
	int m_iLanguageCode;

	/// <summary>
	/// Parallel lists: the object at index i is sent the message at index i, so every insert and
	/// removal touches both at the same index. Index 0 is the most recent entry.
	/// </summary>
	ArrayList arrObjProcCancelObj;
	ArrayList arrObjProcCancelMsg;

	static androidMng _instance;

	int debugStrCnt;

	string strLabelReturnInt = string.Empty;
	string strLabelReceiveMessage = string.Empty;
	string m_strCountryCode = string.Empty;
	string m_strLangSetting = string.Empty;
	string m_strC2DM = string.Empty;
	string strDebug = string.Empty;

	/// <summary>
	/// Value returned by Get_UDID when Start finds no activity; Start and Recv_UDID overwrite it.
	/// </summary>
	static string m_strUDID = "MacAirTestUDID5";
	static string m_strTestCountry = "jp";
	static string m_strTestLangSetting = "jp";

	public static androidMng Instance
	{
		get
		{
			// Unity objects compare false once destroyed, so a destroyed instance is also
			// replaced. A found component is reused as it is; only a newly created one is marked
			// DontDestroyOnLoad.
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof(androidMng)) as androidMng;
				if(!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "androidMng";
					_instance = obj.AddComponent(typeof(androidMng)) as androidMng;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	void Init_ProcCancel()
	{
		arrObjProcCancelObj = new ArrayList();
		arrObjProcCancelMsg = new ArrayList();
	}

	/// <summary>
	/// Inserts at the front so the latest registered object is cancelled first. Calls made before
	/// Start are dropped because the lists are still null.
	/// </summary>
	public void Insert_ProcCancel(GameObject obj, string msg)
	{
		if(arrObjProcCancelObj != null)
		{
			arrObjProcCancelObj.Insert(0, obj);
			arrObjProcCancelMsg.Insert(0, msg);
		}
	}

	/// <summary>
	/// Linear search returning the first, and so newest, index whose object equals obj, or -1 when
	/// there is none. With duplicates only the newest is found.
	/// </summary>
	public int Get_ProcCancelObj(GameObject obj)
	{
		if(arrObjProcCancelObj != null && arrObjProcCancelObj.Count > 0)
		{
			for(int i = 0; i < arrObjProcCancelObj.Count; i++)
			{
				if(obj.Equals((GameObject)arrObjProcCancelObj[i]))
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns null only when the list is null or empty; an index past the end throws
	/// ArgumentOutOfRangeException. The default 0 reads the newest entry.
	/// </summary>
	public GameObject Get_ProcCancelObj(int index = 0)
	{
		if(arrObjProcCancelObj != null && arrObjProcCancelObj.Count > 0)
		{
			return (GameObject)arrObjProcCancelObj[index];
		}
		return null;
	}

	public string Get_ProcCancelMsg(int index = 0)
	{
		if(arrObjProcCancelMsg != null && arrObjProcCancelMsg.Count > 0)
		{
			return (string)arrObjProcCancelMsg[index];
		}
		return null;
	}

	/// <summary>
	/// Removes just the newest entry for obj; an object that is not registered is ignored.
	/// </summary>
	public void Delete_ProcCancel(GameObject obj)
	{
		if(arrObjProcCancelObj != null)
		{
			int index = Get_ProcCancelObj(obj);
			if(index < 0)
			{
				return;
			}
			arrObjProcCancelObj.RemoveAt(index);
			arrObjProcCancelMsg.RemoveAt(index);
		}
	}

	/// <summary>
	/// Pops the newest entry; the lists must not be empty, as RemoveAt(0) throws on an empty
	/// ArrayList.
	/// </summary>
	public void Delete_ProcCancel()
	{
		if(arrObjProcCancelObj != null)
		{
			arrObjProcCancelObj.RemoveAt(0);
			arrObjProcCancelMsg.RemoveAt(0);
		}
	}

	public void DeleteAll_ProcCancel()
	{
		if(arrObjProcCancelObj != null)
		{
			arrObjProcCancelObj.RemoveRange(0, arrObjProcCancelObj.Count);
			arrObjProcCancelMsg.RemoveRange(0, arrObjProcCancelMsg.Count);
		}
	}

	public int Get_ProcCancelObjCount()
	{
		if(arrObjProcCancelObj == null) return 0;
		int count = arrObjProcCancelObj.Count;
		return count;
	}

	/// <summary>
	/// Empties both lists, the same effect as DeleteAll_ProcCancel.
	/// </summary>
	void Reset_ProcCancel(GameObject obj)
	{
		if(arrObjProcCancelObj != null)
		{
			arrObjProcCancelObj.Clear();
			arrObjProcCancelMsg.Clear();
		}
	}

	/// <summary>
	/// Packs a string into an int through its UTF-16 little-endian bytes, read as one big-endian
	/// bit string. Example: "kr" gives bytes 6B 00 72 00, bits 01101011 00000000 01110010 00000000,
	/// value 1795191296. The input must fit in 32 bits, at most two characters; more bits make
	/// Convert.ToInt32 throw OverflowException.
	/// </summary>
	public int get2StringTo10Int(string str)
	{
		byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
		string strBinary = string.Empty;
		foreach(byte bt in bytes)
		{
			// ToString(bt, 2) drops leading zeros, so each byte is padded back to 8 bits to keep
			// the byte boundaries.
			string strByte = System.Convert.ToString(bt, 2);
			strBinary += strByte.PadLeft(8, '0');
		}
		int iValue = System.Convert.ToInt32(strBinary, 2);
		string strDecimal = System.Convert.ToString(iValue, 10);
		int iResult = System.Convert.ToInt32(strDecimal, 10);
		return iResult;
	}

	/// <summary>
	/// Reverses get2StringTo10Int. Example: 1795191296 prints as 31 bits because the leading zero
	/// of 6B is lost; the odd length gets one 0 prepended, giving 32 bits, the four bytes 6B 00 72
	/// 00 and the string "kr".
	/// </summary>
	public string get10IntTo2String(int num)
	{
		string strBinary = System.Convert.ToString(num, 2).PadLeft(8, '0');
		if(strBinary.Length % 2 == 1)
		{
			strBinary = "0" + strBinary;
		}
		int iCount = strBinary.Length / 8;
		byte[] bytes = new byte[iCount];
		for(int i = 0; i < iCount; i++)
		{
			string strByte = strBinary.Substring(i * 8, 8);
			bytes[i] = (byte)System.Convert.ToInt32(strByte, 2);
		}
		string strResult = System.Text.Encoding.Unicode.GetString(bytes);
		return strResult;
	}

	public string Get_StrCountryCode()
	{
		return m_strCountryCode;
	}

	public string Get_LangSetting()
	{
		return m_strLangSetting;
	}

	/// <summary>
	/// Falls back to "kr" when the stored code is shorter than two characters and keeps that value,
	/// so Get_StrCountryCode returns "kr" afterward. The int comes from get2StringTo10Int,
	/// 1795191296 for "kr".
	/// </summary>
	public int Get_CountryCode()
	{
		if(m_strCountryCode.Length < 2)
		{
			m_strCountryCode = "kr";
		}
		m_iCountryCode = get2StringTo10Int(m_strCountryCode);
		return m_iCountryCode;
	}

	/// <summary>
	/// Same fallback and encoding as Get_CountryCode, applied to the language setting.
	/// </summary>
	public int Get_LanguageCode()
	{
		if(m_strLangSetting.Length < 2)
		{
			m_strLangSetting = "kr";
		}
		m_iLanguageCode = get2StringTo10Int(m_strLangSetting);
		return m_iLanguageCode;
	}

	public string Get_UDID()
	{
		return m_strUDID;
	}

	void Start()
	{
		// The JNI thread is attached before _Init makes its AndroidJavaClass calls.
		AndroidJNI.AttachCurrentThread();
		_Init();
		// Without an activity the UDID keeps its static value and country and language stay empty,
		// so the code getters fall back to "kr".
		if(_AndroidpluginObj != null)
		{
			m_strUDID = _AndroidpluginObj.Call<string>("Get_UDID");
			m_strCountryCode = _AndroidpluginObj.Call<string>("Get_CountryCode");
			m_strLangSetting = _AndroidpluginObj.Call<string>("Get_LanguageCode");
		}
		// The cancel lists exist only from here on; earlier Insert_ProcCancel calls did nothing.
		Init_ProcCancel();
	}

	void OnDestroy()
	{
		if(_AndroidpluginObj != null)
		{
			_AndroidpluginObj.Dispose();
		}
	}

	public void HelloFromJava(string strParam)
	{
		strLabelReceiveMessage = strParam;
	}

	/// <summary>
	/// Returns 0 when currentActivity was obtained and -1 otherwise. The activity object is kept
	/// for the later Call invocations and released in OnDestroy.
	/// </summary>
	int _Init()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if(jc != null)
		{
			_AndroidpluginObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jc.Dispose();
			if(_AndroidpluginObj == null)
			{
				return -1;
			}
			return 0;
		}
		shared = this;
		return -1;
	}

	void Recv_UDID(string id)
	{
		m_strUDID = id;
	}

	public void GPGS_Init()
	{
		PlayGamesPlatform.Activate();
	}

	public void GPGS_SignIn()
	{
		// Already signed in: hide the loading icon at once. Authenticate still runs, and its
		// callback hides the icon on success and failure alike.
		if(PlayGamesPlatform.Instance.localUser.authenticated)
		{
			Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		}
		Social.localUser.Authenticate((bool success) =>
		{
			Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		});
	}

	public void GPGS_SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public void GPGS_Achievement()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void GPGS_Leaderboard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public void Send_Log2Plugin(string str)
	{
		if(_AndroidpluginObj != null)
		{
			_AndroidpluginObj.Call("FromUnityLog", str);
		}
	}

	public void GPGS_Achievement_Unlock(int ntype, int nvar)
	{
		string strId = string.Empty;
		// ntype 0 selects block-count achievements and ntype 1 level achievements. Only the listed
		// nvar values map to an id; any other pair leaves strId empty, and it is passed on as it
		// is.
		if(ntype == 0)
		{
			switch(nvar)
			{
			case 1000:
				strId = "ACHIEVEMENT_ID_BLOCK_1000";
				break;
			case 3000:
				strId = "ACHIEVEMENT_ID_BLOCK_3000";
				break;
			case 10000:
				strId = "ACHIEVEMENT_ID_BLOCK_10000";
				break;
			case 30000:
				strId = "ACHIEVEMENT_ID_BLOCK_30000";
				break;
			case 50000:
				strId = "ACHIEVEMENT_ID_BLOCK_50000";
				break;
			}
		}
		if(ntype == 1)
		{
			switch(nvar)
			{
			case 5:
				strId = "ACHIEVEMENT_ID_LEVEL_5";
				break;
			case 10:
				strId = "ACHIEVEMENT_ID_LEVEL_10";
				break;
			case 15:
				strId = "ACHIEVEMENT_ID_LEVEL_15";
				break;
			case 30:
				strId = "ACHIEVEMENT_ID_LEVEL_30";
				break;
			case 50:
				strId = "ACHIEVEMENT_ID_LEVEL_50";
				break;
			}
		}
		// A progress of 100 marks the achievement fully complete; the result is only logged.
		Social.ReportProgress(strId, 100d, (bool success) =>
		{
			Debug.Log("GPGS_Achievement_Unlock = " + success);
		});
	}

	public void GPGS_Leaderboard_Submit(int nScore)
	{
		Social.ReportScore(nScore, "LEADERBOARD_ID", (bool success) =>
		{
			Debug.Log("GPGS_Leaderboard_Submit = " + success);
		});
	}

	public void Read_C2DM()
	{
		if(_AndroidpluginObj != null)
		{
			_AndroidpluginObj.Call("ReadC2DM");
		}
	}

	/// <summary>
	/// A null string is ignored, so the last received value stays available to Get_C2DM.
	/// </summary>
	void ReceiveC2DM(string strC2DM)
	{
		if(strC2DM != null)
		{
			m_strC2DM = strC2DM;
		}
	}

	public void ADMOB_ShowInterstitial()
	{
		if(_AndroidpluginObj != null)
		{
			_AndroidpluginObj.Call("Admob_ShowInterstitial");
		}
	}

	public void ADMOB_RequestInterstitial()
	{
		if(_AndroidpluginObj != null)
		{
			_AndroidpluginObj.Call("Admob_RequestInterstitial");
		}
	}

	public string Get_C2DM()
	{
		return m_strC2DM;
	}

	/// <summary>
	/// Test buttons stacked down the right edge, 200 by 100 pixels each, one per 100 pixels of
	/// height. GUI.Button only draws and reports clicks when called during OnGUI.
	/// </summary>
	void GPGS_UI()
	{
		if(GUI.Button(new Rect(Screen.width - 200, 0f, 200f, 100f), "Init"))
		{
			GPGS_Init();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 100f, 200f, 100f), "SignIn"))
		{
			GPGS_SignIn();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 200f, 200f, 100f), "SignOut"))
		{
			GPGS_SignOut();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 300f, 200f, 100f), "LeaderBoard"))
		{
			GPGS_Leaderboard();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 400f, 200f, 100f), "Achievement"))
		{
			GPGS_Achievement();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 500f, 200f, 100f), "LeaderBoard : 100 Score"))
		{
			GPGS_Leaderboard_Submit(100);
		}
		if(GUI.Button(new Rect(Screen.width - 200, 600f, 200f, 100f), "LeaderBoard : 500 Score"))
		{
			GPGS_Leaderboard_Submit(500);
		}
		if(GUI.Button(new Rect(Screen.width - 200, 700f, 200f, 100f), "Achievement : Level 10"))
		{
			GPGS_Achievement_Unlock(1, 10);
		}
		if(GUI.Button(new Rect(Screen.width - 200, 800f, 200f, 100f), "Achievement : BreakBlock 3000"))
		{
			GPGS_Achievement_Unlock(0, 3000);
		}
	}

	void NET_UI()
	{
		// The label shows the current UDID. The activity check runs after GUI.Button, so the
		// button is drawn even when there is no activity.
		if(GUI.Button(new Rect(Screen.width - 200, 0f, 200f, 100f), "Get_UDID" + m_strUDID) && _AndroidpluginObj != null)
		{
			m_strUDID = _AndroidpluginObj.Call<string>("Get_UDID");
		}
		if(GUI.Button(new Rect(Screen.width - 200, 800f, 200f, 100f), "Request Interstitial"))
		{
			ADMOB_RequestInterstitial();
		}
		if(GUI.Button(new Rect(Screen.width - 200, 900f, 200f, 100f), "Display Interstitial"))
		{
			ADMOB_ShowInterstitial();
		}
	}

	void androidDebug(string str)
	{
		strDebug = str;
	}

	void OnGUI()
	{
	}

	public void QuitApplication()
	{
		SystemExit();
	}

	public void SystemExit()
	{
		Application.Quit();
	}

	void Update()
	{
		// Escape outside the GAME state goes first to the newest registered cancel target; the
		// exit panel opens only when no target is registered.
		if(BaseGame.game_state != GAME_STATE.GAME && Input.GetKeyUp(KeyCode.Escape) && !SendCancelKey_ProcCancel())
		{
			GameObject exitPanel = (GameObject)Instantiate(Resources.Load("prefabs/211_ExitPanel"));
			// Renamed because Instantiate appends "(Clone)"; the object then carries the plain
			// prefab name.
			exitPanel.gameObject.name = "211_ExitPanel";
		}
	}

	/// <summary>
	/// Sends the newest entry its message with SendMessage, then removes that entry, and returns
	/// true when something was handled. Removal goes by object rather than by position, so the
	/// entry is still found if the handler inserted another one in front of it.
	/// </summary>
	bool SendCancelKey_ProcCancel()
	{
		GameObject obj = null;
		string msg = string.Empty;
		obj = Get_ProcCancelObj(0);
		msg = Get_ProcCancelMsg(0);
		if(obj != null)
		{
			obj.SendMessage(msg);
			Delete_ProcCancel(obj);
			return true;
		}
		return false;
	}
}

/*
 * Static helpers for a Unity game: platform checks and writable folders, a screenshot handed to a
 * scene object by message, panel moves either by snapping or by iTween tweens, level-number
 * formatting, a timed paddle refill and a daily notice popup. Several methods read and write the
 * shared SaveLoad.instance and BaseGame state, so those must exist before the methods are called.
 * Update_Paddle relies on Check_MaxStetLv and Convert_TimeText, and Capture writes under
 * writeableCachePath.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class Util : MonoBehaviour {
	
	 public static bool isiPhone 
	 {
      	get { return Application.platform == RuntimePlatform.IPhonePlayer; }
     }
	 
	public static bool isAndroid 
	 {
      	get { return Application.platform == RuntimePlatform.Android; }
     }
	
	/// <summary>
	/// Every branch returns persistentDataPath, so the platform checks do not change the result.
	/// </summary>
	public static string writeableDataPath   {
     get {
			string path = null;
			if (isiPhone) {
				path = Application.persistentDataPath;
			} else if (isAndroid) {
				path = Application.persistentDataPath;
			} else {
				path = Application.persistentDataPath;
			}
			return path;
       }
    }
	
	/// <summary>
	/// iPhone and Android get temporaryCachePath; other platforms fall back to
	/// Application.dataPath.
	/// </summary>
	public static string writeableCachePath   {
     get {
			string path = null;
			if (isiPhone) {
				path = Application.temporaryCachePath;
			} else if (isAndroid) {
				path = Application.temporaryCachePath;
			} else {
				path = Application.dataPath;
			}
			return path;
       }
    }

    
	/// <summary>
	/// GameObject.Find must locate an active object named nativeManager. DontRequireReceiver only
	/// suppresses the error when no "shared" method exists.
	/// </summary>
	public static void Shared_picture()
	{
		string screenshotFilename = Capture();
		GameObject.Find("nativeManager").SendMessage("shared", screenshotFilename, SendMessageOptions.DontRequireReceiver);
	}
	
	public static void FBShared_ScreenShot()
	{
	}
		
    public static void FBShared_Score(string score)
    {
    	
    	Debug.Log("nativeManager, FBShared_Score");
    }
    
	/// <summary>
	/// The name depends only on screen size, so each capture at the same resolution overwrites the
	/// last file. The texture is destroyed right after encoding, so only the PNG bytes outlive it.
	/// </summary>
	static string Capture() 
	{
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0, true);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		string screenshotFilename = string.Format("{0}/screen_{1}x{2}.png", writeableCachePath, Screen.width, Screen.height);
		System.IO.File.WriteAllBytes(screenshotFilename, dataToSave);
		return screenshotFilename;
	}
	
	/// <summary>
	/// incX reduces to 1/targetWidth, so u runs from 0 to (w-1)/w. For targetWidth 4, pixel 6
	/// samples u = 0.25*2 = 0.5 on row floor(6/4) = 1. Only mip 0 is filled; Apply rebuilds the
	/// other mips.
	/// </summary>
	private static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
		Color[] rpixels = result.GetPixels(0);
		float incX = (1.0f / source.width) * (source.width / (float)targetWidth);
		float incY = (1.0f / source.height) * (source.height / (float)targetHeight);
		for(int px = 0; px < rpixels.Length; px++)
		{
			rpixels[px] = source.GetPixelBilinear(incX * ((float)px%targetWidth), incY * Mathf.Floor(px/targetWidth));
		}
		result.SetPixels(rpixels,0);
		result.Apply();
		return result;
	}

	/// <summary>
	/// Tweens world x to 0 to show the panel or to 1000 to hide it, keeping y and z. The GameObject
	/// overload below snaps localPosition instead.
	/// </summary>
	public static void Move_Panel( string _str, bool _isView , float _time) {
		GameObject obj = GameObject.Find (_str);
		Vector3 moveTargetVec = obj.transform.position;

		if (_isView) {
			moveTargetVec.x = 0f; 
		} else {
			moveTargetVec.x = 1000f;
		}

		iTween.MoveTo(obj, iTween.Hash("position",moveTargetVec, "time", _time, "easeType", iTween.EaseType.linear));
	}

	public static void Move_Panel( string _str, bool _isView ) {
		GameObject obj = GameObject.Find (_str);
		Move_Panel( obj,  _isView);
	}

	/// <summary>
	/// Sets the position at once with no tween, using local rather than world coordinates.
	/// </summary>
	public static void Move_Panel( GameObject _obj, bool _isView ) {
		Vector3 moveTargetVec = _obj.transform.localPosition;
		
		if (_isView) {
			moveTargetVec.x = 0f; 
		} else {
			moveTargetVec.x = 1000f;
		}
		_obj.transform.localPosition = moveTargetVec;
	}
	public static void Move_Panel( string _str, Vector3 _pos ) {
		GameObject obj = GameObject.Find (_str);
		Move_Panel( obj,  _pos);
	}
	
	public static void Move_Panel( GameObject _obj, Vector3 _pos ) {
		_obj.transform.localPosition = _pos;
	}
	
	/// <summary>
	/// Moves along a two-point path from x=_xpos.x to x=_xpos.y at the current y and z, over 0.6 s
	/// after _delay. The oncomplete message is sent only when a target object is given.
	/// </summary>
	public static void Move_Sideitween(GameObject _obj, Vector2 _xpos, float _delay, string _strcomplete, GameObject _objcomplete)
	{
		GameObject obj = _obj;
		Vector3 ObjPos = obj.transform.position;
		
		var path = new Vector3[2];
		path[0] = new Vector3( _xpos.x, ObjPos.y, ObjPos.z);
		path[1] = new Vector3( _xpos.y, ObjPos.y, ObjPos.z);
		if (_objcomplete == null) {
			iTween.MoveTo(obj, iTween.Hash("path",path, "time", 0.6f, "delay", _delay, "easetype", iTween.EaseType.linear));
		} else {
			iTween.MoveTo(obj, iTween.Hash("path",path, "time", 0.6f, "delay", _delay, "easetype", iTween.EaseType.linear,"oncomplete", _strcomplete, "oncompletetarget", _objcomplete) );
		}
	}
	
	/// <summary>
	/// Same as the GameObject overload, but finds the object by name and eases with easeInOutExpo
	/// instead of linear.
	/// </summary>
	public static void Move_Sideitween(string _objname, Vector2 _xpos, float _delay, string _strcomplete, GameObject _objcomplete)
	{
		GameObject obj = GameObject.Find ( _objname );
		Vector3 ObjPos = obj.transform.position;
		
		var path = new Vector3[2];
		path[0] = new Vector3( _xpos.x, ObjPos.y, ObjPos.z);
		path[1] = new Vector3( _xpos.y, ObjPos.y, ObjPos.z);
		if (_objcomplete == null) {
			iTween.MoveTo(obj, iTween.Hash("path",path, "time", 0.6f, "delay", _delay, "easetype", iTween.EaseType.easeInOutExpo));
		} else {
			iTween.MoveTo(obj, iTween.Hash("path",path, "time", 0.6f, "delay", _delay, "easetype", iTween.EaseType.easeInOutExpo, "oncomplete", _strcomplete, "oncompletetarget", _objcomplete) );
		}
	}
	
	public static int Convert_PlayLevel( int _level )
	{
		// Wraps a global level into 1..100: 1→1, 100→100, 101→1. Level 0 gives -1%100+1 = 0,
		// because C# remainders keep the sign.
		int num = (_level - 1) % 100 + 1;

		return num;
	}

	public static string Convert_PlayLevelString( int _level )
	{
		int level = _level - 1;
		int subnum = (level) % 100 + 1;
		// For level 250: 249/100+1 = 3 and 249%100+1 = 50, giving "3-050".
		return ((level) / 100 + 1) + "-" +(string.Format("{0:000}", ( subnum ) ));
	}

	public static string Get_levelName( int _level)
	{
		int pl = BaseGame.GetPlaywavelevel();
		// Wave numbers above 10 reuse the level-10 names.
		if(pl > 10)
			pl = 10;
        string str = "level_" + pl + "_" + _level;
        // The bonus name is chosen only while prev_loadlevel is -1. Storing the load level here
        // stops later calls from picking the bonus name again.
        if (BaseGame.boardcontrol.bisBonusStage && BaseGame.boardcontrol.prev_loadlevel == -1 ) {
            str="level_bonus_"+_level;
            BaseGame.boardcontrol.prev_loadlevel = BaseGame.GetLoadmaplevel();
        }
     

		return str;
	}
	
	public static void Play_Vibrate()
	{
		if (SaveLoad.instance.option_vibration == 1) {
			Handheld.Vibrate();
		}
	}
	
	/// <summary>
	/// The threshold is (_lv + offset)² times a factor, and the offset and factor both rise with
	/// the saved level. With a saved level of 5 and _lv 5: (5+4)²*5 = 405.
	/// </summary>
	public static int Check_MaxStetLv( int _lv )
	{
		int n = 0;
		int m = 0;
		int max = SaveLoad.instance.Get_Level();
		
		if( max  <= 3 )
		{
			m = _lv + 4;
			n = m * m * 4;
		}
		else if ( max <= 6 )
		{
			m = _lv + 4;
			n = m * m * 5;
		}
		else if ( max <= 10 )
		{
			m = _lv + 4;
			n = m * m * 6;
		}
		else if ( max <= 15 )
		{
			m = _lv + 5;
			n = m * m * 7;
		}
		else if ( max <= 30 )
		{
			m = _lv + 6;
			n = m * m * 8;
		}
		else if ( max <= 50 )
		{
			m = _lv + 8;
			n = m * m * 9;
		}
		else
		{
			m = _lv + 10;
			n = m * m * 10;
		}
		return n;
	}
	
	public static int Get_LevelIndex( int _index)
	{
		// 1–10→1, 11–20→2, and anything from 41 up is capped at 5.
		int ind = (_index-1)/10+1;
		ind = Mathf.Min( ind, 5);
		return ind;
	}
	
	public static float Get_LevelBonus(int _level)
	{
		// Level 1 gives 0, and level 3 gives 1.0.
		return (_level-1)* 0.5f;
	}
	public static int Update_PaddleTime()
	{
		// Seconds needed to refill one paddle (15 minutes).
		return 900;
	}
	public static string Update_Paddle()
	{
		int index;
		float lefttime;
		float sec =  Update_PaddleTime();
		float parsetime;
		parsetime = (float)(DateTime.Now - SaveLoad.instance.timepaddelTime).TotalSeconds;
		int maxLv = Check_MaxStetLv( SaveLoad.instance.Get_Level());
		// When paddles are full or level_value has reached the threshold, the timer restarts while
		// keeping the partial remainder. parsetime is set to 0, so the display shows the full
		// 15:00 and no paddles are added.
		if( (SaveLoad.instance.Get_Paddle() >= BaseGame.paddle_Max) ||
			(SaveLoad.instance.level_value >= maxLv) )
		{
			lefttime = parsetime%sec; 
			SaveLoad.instance.timepaddelTime = DateTime.Now.AddSeconds(-lefttime);
			parsetime = 0;
		}
		
		// This is a strict comparison, so exactly 900 s grants nothing yet and shows 0:00. At 2000
		// s: two paddles are added (capped at paddle_Max), the 200 s remainder carries over, and
		// the display shows 900-200 = 700 → "11:40".
		if(parsetime > sec)
		{
			index = (int)(parsetime/sec);
			lefttime = parsetime%sec;
			
			int cnt = SaveLoad.instance.Get_Paddle() + index;
			
			if( cnt > BaseGame.paddle_Max )
			{
				cnt = BaseGame.paddle_Max;
			}
			
			// Backdating the timestamp by the remainder keeps partial progress toward the next
			// paddle.
			SaveLoad.instance.timepaddelTime = DateTime.Now.AddSeconds(-lefttime);
			SaveLoad.instance.Set_Paddle( cnt, false);
			parsetime = lefttime;

			// Requires an object tagged GAME_MAIN that can receive Set_Paddle.
			GameObject.FindWithTag("GAME_MAIN").SendMessage("Set_Paddle");
		}
		
		return Convert_TimeText( (float)(sec-parsetime ));
	}

	public static string Convert_TimeText( float _time )
	{
		// The uint cast drops the fraction, so 700.9 → 11 minutes and 40 seconds.
		uint sec = (uint)_time % 60;
		uint min = (uint)_time / 60;
		
		string strTime = string.Format("{0:0}:{1:00}", min, sec);
		
		return strTime;
	}
	
	public static string getMD5(string input)
	{
       MD5 md5 = MD5.Create();
		// Encoding.Default depends on the runtime, so non-ASCII input may hash differently on
		// other platforms. The output is 32 lowercase hex characters.
		byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(input));
       StringBuilder sb = new StringBuilder();
       for (int i = 0; i < hash.Length; i++)
           {
           sb.Append(hash[i].ToString("x2"));
       }
       return sb.ToString();
	}
 
	public static bool verifyMD5(string input, string hash)
	{
       string hashOfInput = getMD5(input);
       // The comparison ignores case, so an uppercase hex hash still verifies.
       StringComparer comparer = StringComparer.OrdinalIgnoreCase;
       if (0 == comparer.Compare(hashOfInput, hash))
           {
           return true;
       }
       else
           {
           return false;
       }
	}
	
	public static void Notice()
	{
		float lefttime = (float)(DateTime.Now - SaveLoad.instance.dailygiftTime).TotalHours;
		
		// dailygiftTime is not updated here, so after 24 hours every call resets the notice flag
		// to 0.
		if(lefttime > 24)
		{
			SaveLoad.instance.Set_Notice(0);
		}
		
		// The panel appears only when the flag is 0 and a notify URL is set. The created object is
		// not kept by this method.
		if( SaveLoad.instance.Get_Notice() == 0 && netManager.Instance.m_strNotifyURL != null)
		{
			GameObject m_go = Instantiate(Resources.Load("prefabs/220_Notice_panel")) as GameObject;
		}
	}
}

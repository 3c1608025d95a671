/*
 * Acts as a persistent client for a game server over a socket held by EventObj. Callers queue one
 * request at a time through the public Send_ methods, which only store a request code and its
 * arguments in fields. Each frame Update checks for a queued code and connects first if needed.
 * _send_Packet then clears the queue and calls the matching _send_ method, which registers the
 * reply handler on EventObj, writes a header of code and payload length, and writes fixed-width
 * fields in the byte order BitConverter produces. The On_ reply handlers parse the buffer at fixed
 * offsets into state objects allocated in Start, push balances and level into SaveLoad, call the
 * matching public callback with the raw buffer, and mark that a reply arrived.
 */
using UnityEngine;
using System.Text;
using UnityEngine.SocialPlatforms;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;

public class netManager : MonoBehaviour
{
	/// <summary>
	/// Signature of every public reply callback; it receives the whole raw reply buffer after this
	/// class has already parsed it into its own fields.
	/// </summary>
	public delegate void delegateReceiveBuff( byte[] buff );

	public class _tagRegistUser
	{
		public int	miCountryCode;
		public char[]	mStrUDID;
		public char[]	mStrNickName;
		public char[]	mStrGCMID;
	}

	public class _tagLoginUser
	{
		public long	mllUserID;
		public int	miCountryCode;
		public int	miRubyCnt;
		public int	miCoinCnt;
		public int	miCurPet;
		public int	miCurChar;
		public char[]	mStrNickName;
	}

	/// <summary>
	/// Holds the parsed login reply; the fields follow the order in which On_LoginUserNew2 reads
	/// them. On_LoginUser fills the same object but sets miRet itself.
	/// </summary>
	public class _tagLoginUserNew
	{	
		public int	miRet;
		public long	mllUserID;
		public int	miCountryCode;
		public int	miRubyCnt;
		public int	miCoinCnt;
		public int	miCurPet;
		public int	miCurChar;
		public int	miCurLevel;		
		public char[]	mStrNickName;
	}	

	public class _tagRegistScore
	{
		public long	mllUserID;
		public int	miScore;
		public int	miPlayTime;
	}
	
	public class _tagFacebookInfo
	{
		public int		m_FBScore;
		public string	m_FBID;
		public string	m_FBName;
	}
	
	/// <summary>
	/// The caller's own place in a rank reply: score and rank come from the head of the buffer, and
	/// character and pet from the tail of the world list reply.
	/// </summary>
	public class _tagMyRankInfo
	{
		public int	miMyScore;
		public int	miMyRank;		
		public int	miCurChar;
		public int	miCurPet;		
	}
	/// <summary>
	/// One of the 50 fixed entries in a rank reply, 52 bytes on the wire: five 4-byte ints followed
	/// by a 32-byte nickname.
	/// </summary>
	public class _tagRankInfo
	{
		public int		miScore;
		public int		miCountryCode;
		public int		miCurChar;
		public int		miCurPet;
		public int		miUserLevel;
		public char[]	mStrNickName;		
	}	

	/// <summary>
	/// Result and balances from buy and money-update replies; the login handlers fill only the two
	/// counts and leave miRet as it was.
	/// </summary>
	public class _tagUserState
	{
		public int	miRet;
		public int	miRubyCnt;
		public int	miCoinCnt;		
	}

	public class _tagUpdateMoney
	{
		public long	mllUserID;
		public int	miAddRuby;
		public int	miAddCoin;
	}	

	/// <summary>
	/// Server time kept as separate fields, written by On_CheckTime and read by CalcWeek.
	/// </summary>
	public class _tagTime
	{
		public int	miYear;
		public int	miMonth;
		public int	miDay;
		public int	miHour;
		public int	miMin;
		public int	miSec;
	}
	
	public class _tagUpdateMoney2
	{
		public long	mllUserID;
		public int	miAddRuby;
		public int	miAddCoin;
		public int	miUserLevel;
	}	

	/// <summary>
	/// One of the five sale entries that the login reply copies into m_AddRubyEventInfo.
	/// </summary>
	public class  _tagRubySaleInfo
	{
		public int	miItemCode;
		public int	miRubySalePer;
	}

	/// <summary>
	/// Fixed field widths on the wire: StringToByteArray pads or cuts strings to exactly these
	/// sizes, and nicknames are always read back as 32 bytes.
	/// </summary>
	private const int UDID_LEN = 42;
	private const int NICKNAME_LEN = 32;
	private const int GCMID_LEN = 512;
	
	
	/// <summary>
	/// Set once a connect attempt starts, so Update does not call Connect again every frame;
	/// cleared once the socket reports connected.
	/// </summary>
	private bool m_bTryConnect = false;
	
	public int		m_iServerVersion = 0;
	public string	m_strNotifyURL;
	public long		m_llUserID = 0;
	public long		m_llLoginTime;

    public _tagTime  m_loginTime;

	/// <summary>
	/// The single pending request, where 0 means nothing is queued. Each Send_ call overwrites it,
	/// so when several calls come in one frame only the last is sent.
	/// </summary>
	private TWSocket.ePacketID	m_Send_packetCMD;
	/// <summary>
	/// Arguments staged by the Send_ methods and read later by the _send_ methods; m_Send_iLevel is
	/// shared by score and money requests.
	/// </summary>
	private string	m_Send_strNickName = string.Empty;
	private int		m_Send_iScore = 0;
	private int		m_Send_iLevel = 0;
	private int		m_Send_iChar = 0;
	private int		m_Send_iPet = 0;
	private int		m_Send_iPlayTime = 0;
	private int		m_Send_iItemCode = 0;
	private int		m_Send_iAddRuby = 0;
	private int		m_Send_iAddCoin = 0;

	/// <summary>
	/// False from the moment a request is written until its reply handler finishes; Disconnect
	/// closes the socket only while this is true.
	/// </summary>
	private bool	m_bReceivePacket = false;

	/// <summary>
	/// Result ints from the last reply of each kind; each keeps its old value until a new reply of
	/// that kind arrives.
	/// </summary>
	public	int m_retCheckNickName = 0;
	public	int	m_retRegistUser = 0;
	public	int m_retRegistScore = 0;
	public	int	m_retBuyItem = 0;

	public	int m_retSaveData = 0;
	public	int m_retLoadData = 0;
	
	/// <summary>
	/// Allocated in Start. The handlers write into these objects in place, so callers that hold a
	/// reference see the new values after each reply.
	/// </summary>
	public	_tagLoginUserNew			m_LoginUser = null;
	public	_tagMyRankInfo				m_MyRankInfo = null;
	public	_tagRankInfo[]				m_RankInfo = null;
	public	_tagMyRankInfo				m_MyCountryRankInfo = null;
	public	_tagRankInfo[]				m_CountryRankInfo = null;
	public	_tagUserState				m_UserState;
	public	_tagRubySaleInfo[]			m_AddRubyEventInfo = null;

	/// <summary>
	/// Collects parse errors from the country and previous rank handlers, shown by the debug panel.
	/// </summary>
	public	string	m_strException = string.Empty;

	public	int		m_PrevMyRank = 0;
	public	_tagRankInfo[]				m_PrevRankInfo = null;

	/// <summary>
	/// Rank throttling: queueing a list request clears its flag. Later requests then replay the
	/// cached reply buffer instead of going to the server, until Enable_SendRank sets the flags
	/// again.
	/// </summary>
	bool		m_bEnable_SendNationalRank = true;
	bool		m_bEnable_SendWorldRank = true;
	byte[]		m_preWorldRankBuff = null;
	byte[]		m_preNationalRankBuff = null;

	public	delegateReceiveBuff	onCheckNoti;
	public	delegateReceiveBuff	onRegistUser;
	public	delegateReceiveBuff	onLoginUser;
	public	delegateReceiveBuff	onCheckNickName;
	public	delegateReceiveBuff	onRegistScore;
	public	delegateReceiveBuff	onRankList;
	public	delegateReceiveBuff	onCountryRankList;
	public	delegateReceiveBuff	onBuyItem;
	public	delegateReceiveBuff	onSaveData;
	public	delegateReceiveBuff	onLoadData;
	public	delegateReceiveBuff	onCheckPrevRank;
	public	delegateReceiveBuff	onCheckTime;
	public	delegateReceiveBuff	onUpdateMoney2;
	public	delegateReceiveBuff	onLoginUserNew2;

	/// <summary>
	/// Copy of the last request taken off the queue; On_ConnectError restores it when the
	/// connection is lost, so Update sends it again.
	/// </summary>
	private TWSocket.ePacketID	m_Lastcmd;

    static public int m_iCurVersion = 9;

	/// <summary>
	/// Allows one fresh world and one fresh country rank request each.
	/// </summary>
	public void Enable_SendRank()
	{
		m_bEnable_SendNationalRank = true;
		m_bEnable_SendWorldRank = true;
	}

	public bool isEnable_SendNationalRank(){ return m_bEnable_SendNationalRank;}
	public bool isEnable_SendWorldRank(){ return m_bEnable_SendWorldRank;}

	public void Disable_SendNationalRank()
	{
		m_bEnable_SendNationalRank = false;
	}
	
	public void Disable_SendWorldRank()
	{
		m_bEnable_SendWorldRank = false;
	}

	private static netManager _instance;

	/// <summary>
	/// Returns the scene's netManager; if there is none, it creates one on a new object that
	/// survives scene loads. Unity's null check also treats a destroyed component as missing.
	/// </summary>
	public static netManager Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(netManager)) as netManager;
				
				if (!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "netManager";
					_instance = obj.AddComponent(typeof(netManager)) as netManager;
					
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Closes the EventObj connection only when the last request has been answered; while a reply
	/// is pending the call does nothing.
	/// </summary>
	public void Disconnect()
	{
  		if(m_bReceivePacket)
		{
            EventObj.Instance.Close();
			m_bReceivePacket = false;
		}
	}

	/// <summary>
	/// Queues a request with an empty payload; the reply fills the server version and the notice
	/// URL.
	/// </summary>
	public void Send_CheckNoti()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSCheckNoti;
	}

	/// <summary>
	/// Like every _send_ method, it registers its reply handler on EventObj before writing, so the
	/// reply is routed here. The second WriteHeader argument always equals the number of bytes
	/// written after it, here 0.
	/// </summary>
	private void _send_CheckNoti()
	{
        EventObj.Instance.onCheckNoti = On_CheckNoti;
		EventObj.Instance.mSocket.WriteHeader( 2000, 0 );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_RegistUser(string strNick)
	{
		m_Send_strNickName = strNick;
		m_Send_packetCMD = TWSocket.ePacketID._eCSRegistUser;
	}

	/// <summary>
	/// The payload is 590 bytes: a 4-byte country code, then UDID, nickname and GCM id padded to
	/// 42, 32 and 512 bytes. The header length is the sum of these widths.
	/// </summary>
	private void _send_RegistUser()
	{
        EventObj.Instance.onRegistUser = On_RegistUser;
		int		iCountryCode = androidMng.Instance.Get_CountryCode();
		string	strUDID		= androidMng.Instance.Get_UDID();
		string	strGCMID 	= androidMng.Instance.Get_C2DM();

		byte[] bufUDID		= StringToByteArray(strUDID, UDID_LEN);
		byte[] bufNickName	= StringToByteArray(m_Send_strNickName, NICKNAME_LEN);
		byte[] bufGCMID		= StringToByteArray(strGCMID, GCMID_LEN);

		EventObj.Instance.mSocket.WriteHeader( 2001, sizeof(int) + UDID_LEN + NICKNAME_LEN + GCMID_LEN );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(iCountryCode), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufUDID, 0, bufUDID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufNickName, 0, bufNickName.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufGCMID, 0, bufGCMID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_LoginUser()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSLoginUser;
	}

	/// <summary>
	/// Sends the UDID in a 50-byte field instead of UDID_LEN, plus the 512-byte GCM id, for a
	/// 562-byte payload.
	/// </summary>
	private void _send_LoginUser()
	{
        EventObj.Instance.onLoginUser = On_LoginUser;
		string	strUDID		= androidMng.Instance.Get_UDID();
		string	strGCMID 	= androidMng.Instance.Get_C2DM();
		
		byte[] bufUDID		= StringToByteArray(strUDID, 50);
		byte[] bufGCMID		= StringToByteArray(strGCMID, GCMID_LEN);
		
		EventObj.Instance.mSocket.WriteHeader( 2003, 50 + GCMID_LEN );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufUDID, 0, bufUDID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufGCMID, 0, bufGCMID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	/// <summary>
	/// Queues the same code as Send_LoginUserNew2.
	/// </summary>
	public void Send_LoginUserNew()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSLoginUserNew2;
	}	

	public void Send_CheckNickName( string strNick )
	{
		m_Send_strNickName = strNick;
		m_Send_packetCMD = TWSocket.ePacketID._eCSCheckNickName;
	}

	/// <summary>
	/// The payload is only the nickname padded to 32 bytes; the reply is one int, stored in
	/// m_retCheckNickName.
	/// </summary>
	private void _send_CheckNickName()
	{
        EventObj.Instance.onCheckNickName = On_CheckNickName;

		byte[] bufNickName	= StringToByteArray(m_Send_strNickName, NICKNAME_LEN);

		EventObj.Instance.mSocket.WriteHeader( 2002, NICKNAME_LEN );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufNickName, 0, bufNickName.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_RegistScore(int iscore, int ilevel, int ichar, int ipet, int iplaytime)
	{
		m_Send_iScore = iscore;
		m_Send_iLevel = ilevel;
		m_Send_iChar = ichar;
		m_Send_iPet = ipet;
		m_Send_iPlayTime = iplaytime;
		m_Send_packetCMD = TWSocket.ePacketID._eCSRegistScore;
	}

	/// <summary>
	/// Needs m_LoginUser.mllUserID from an earlier login reply; before one arrives it sends 0. The
	/// payload is 28 bytes: the 8-byte user ID, then five ints.
	/// </summary>
	private void _send_RegistScore()
	{
        EventObj.Instance.onRegistScore = On_RegistScore;

		EventObj.Instance.mSocket.WriteHeader( 2004, 28 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iScore), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iLevel), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iChar), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iPet), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iPlayTime), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	/// <summary>
	/// When the world list is throttled, it hands the callback the cached buffer from the last
	/// reply and queues nothing. That buffer is null until a reply has arrived while onRankList was
	/// set. Otherwise it clears the flag and queues the request.
	/// </summary>
	public void Send_RankList()
	{
		if( !isEnable_SendWorldRank() )
		{
			if( onRankList != null )
				onRankList(m_preWorldRankBuff);
			return;
		}
		Disable_SendWorldRank();

		m_Send_packetCMD = TWSocket.ePacketID._eCSRankList;
	}

	private void _send_RankList()
	{
        EventObj.Instance.onRankList = On_RankList;

		EventObj.Instance.mSocket.WriteHeader( 2005, 8 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_CountryRankList()
	{
		if( !isEnable_SendNationalRank() )
		{
			if( onCountryRankList != null )
				onCountryRankList(m_preNationalRankBuff);
			return;
		}
		Disable_SendNationalRank();

		m_Send_packetCMD = TWSocket.ePacketID._eCSCountryRankList;
	}

	private void _send_CountryRankList()
	{
        EventObj.Instance.onCountryRankList = On_CountryRankList;

		// The payload is 12 bytes: the user ID, then the country code taken from the login reply.
		EventObj.Instance.mSocket.WriteHeader( 2006, 12 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.miCountryCode), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_BuyItem(int itemcode)
	{
		m_Send_iItemCode = itemcode;
		m_Send_packetCMD = TWSocket.ePacketID._eCSBuyItem;
	}

	private void _send_BuyItem()
	{
        EventObj.Instance.onBuyItem = On_BuyItem;

		EventObj.Instance.mSocket.WriteHeader( 2007, 12 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iItemCode), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_SaveData()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSSaveData;
	}

	/// <summary>
	/// SaveLoad fills the 10240-byte buffer and returns how many bytes it used. Only that many
	/// bytes follow the user ID, so the header length is 8 plus that count.
	/// </summary>
	private void _send_SaveData()
	{
		Int32	i32SavedSize;
		byte[]	saveBuff = new byte[10240];


		i32SavedSize = SaveLoad.instance.CopyToBuff(saveBuff);

        EventObj.Instance.onSaveData = On_SaveData;

		EventObj.Instance.mSocket.WriteHeader( 2009, 8 + i32SavedSize );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(saveBuff, 0, i32SavedSize );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_LoadData()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSLoadData;
	}

	private void _send_LoadData()
	{
        EventObj.Instance.onLoadData = On_LoadData;

		// Only the user ID is sent; the saved data comes back in On_LoadData.
		EventObj.Instance.mSocket.WriteHeader( 2010, 8 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_CheckPrevRank()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSCheckPrevRank;
	}

	private void _send_CheckPrevRank()
	{
        EventObj.Instance.onCheckPrevRank = On_CheckPrevRank;

		EventObj.Instance.mSocket.WriteHeader( 2011, 8 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_CheckTime()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSCheckTime;
	}

	private void _send_CheckTime()
	{
        EventObj.Instance.onCheckTime = On_CheckTime;

		EventObj.Instance.mSocket.WriteHeader( 2012, 0 );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	/// <summary>
	/// Queues a money change together with the user level. These go out later as one 20-byte
	/// payload: user ID, ruby, coin and level.
	/// </summary>
	public void Send_UpdateMoney(int addRuby, int addCoin, int Userlevel)
	{
		m_Send_iAddRuby = addRuby;
		m_Send_iAddCoin = addCoin;
		m_Send_iLevel = Userlevel;
		m_Send_packetCMD = TWSocket.ePacketID._eCSUpdateMoney2;
	}

	private void _send_UpdateMoney2()
	{
        EventObj.Instance.onUpdateMoney2  = On_UpdateMoney2;

		EventObj.Instance.mSocket.WriteHeader( 2017, 20 );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_LoginUser.mllUserID), 0, sizeof(long) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iAddRuby), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iAddCoin), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Write(BitConverter.GetBytes(m_Send_iLevel), 0, sizeof(int) );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	public void Send_LoginUserNew2()
	{
		m_Send_packetCMD = TWSocket.ePacketID._eCSLoginUserNew2;
	}	
	
	private void _send_LoginUserNew2()
	{
        EventObj.Instance.onLoginUserNew2 = On_LoginUserNew2;

		string	strUDID		= androidMng.Instance.Get_UDID();
		string	strGCMID 	= androidMng.Instance.Get_C2DM();
		
		byte[] bufUDID		= StringToByteArray(strUDID, 50);
		byte[] bufGCMID		= StringToByteArray(strGCMID, GCMID_LEN);
		
		EventObj.Instance.mSocket.WriteHeader( 2018, 50 + GCMID_LEN );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufUDID, 0, bufUDID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Write(bufGCMID, 0, bufGCMID.Length );
		EventObj.Instance.mSocket.mClient.GetStream().Flush();
	}

	/// <summary>
	/// Copies len bytes from pos and decodes them as ASCII. Zero padding stays in the string as
	/// '\0' characters. If pos plus len runs past the buffer end, the copy throws
	/// IndexOutOfRangeException.
	/// </summary>
	private string _Conv_String(byte[] buff, int pos, int len)
	{
		byte[]		srcbuf = new byte[len];
		
		for(int i=0; i<len; i++)
		{
			srcbuf[i] = buff[pos];
			pos++;
		}
		return new string(Encoding.ASCII.GetString(srcbuf).ToCharArray());
	}

	/// <summary>
	/// Does the same copy and ASCII decode as _Conv_String but returns the characters. ASCII gives
	/// one character per byte, so a 32-byte nickname always yields 32 chars, including any trailing
	/// '\0'.
	/// </summary>
	private char[] _Conv_ByteArray(byte[] buff, int pos, int len)
	{
		char[]	outbuf;
		byte[]	srcbuf = new byte[len];
		
		for(int i=0; i<len; i++)
		{
			srcbuf[i] = buff[pos];
			pos++;
		}
		outbuf = Encoding.ASCII.GetString(srcbuf).ToCharArray();

		return outbuf;
	}

	/// <summary>
	/// Encodes str as ASCII and fits it to exactly length bytes: shorter text is zero-padded and
	/// longer text is cut. For example, "Bob" with length 32 gives 66, 111, 98 followed by 29 zero
	/// bytes, while a 40-character name keeps only its first 32 bytes, with no closing zero. A null
	/// str makes GetBytes throw.
	/// </summary>
	private static byte[] StringToByteArray(string str, int length)
	{
		byte[]	outBuf = new byte[length];
		byte[]	srcBuf;

		srcBuf = System.Text.Encoding.ASCII.GetBytes(str);
		
		for(int i=0; i<outBuf.Length; i++)
		{
			if(i < srcBuf.Length)
				outBuf[i] = srcBuf[i];
			else
				outBuf[i] = 0;
		}
		
		return outBuf;
	}

	public void On_Connect()
	{
	}

	/// <summary>
	/// On ERROR_LOST, the last request taken off the queue is queued again so that Update resends
	/// it; other errors leave the queue as it is.
	/// </summary>
	public void On_ConnectError( int ErrorNum )
	{
		if( ErrorNum == EventObj.ERROR_LOST )
		{
			m_Send_packetCMD = m_Lastcmd;
		}

	}

	public void On_Disconnect( string error )
	{
	}

	/// <summary>
	/// The reply holds a 4-byte server version, then an optional ASCII URL from offset 4. The
	/// byte's text equals "0" only for a zero byte, which means there is no URL and sets the field
	/// to null. Otherwise the URL spans the rest of the buffer, including any padding.
	/// </summary>
	public void On_CheckNoti( byte[] buff )
	{
		m_iServerVersion		= BitConverter.ToInt32(buff, 0);
		if( buff[4].ToString() != "0" )
			m_strNotifyURL	= _Conv_String(buff, 4, buff.Length - 4);
		else
			m_strNotifyURL	= null;

		if( onCheckNoti != null )
			onCheckNoti(buff);
		// Set after the callback returns, so a Disconnect call made inside the callback still sees
		// the reply as pending and does nothing.
		m_bReceivePacket = true;
	}

	/// <summary>
	/// The reply starts with a result int. Only result 1 carries the new user ID at offset 4;
	/// otherwise m_llUserID keeps its old value.
	/// </summary>
	public void On_RegistUser( byte[] buff )
	{
		m_retRegistUser		= BitConverter.ToInt32(buff, 0);
		if( m_retRegistUser == 1 )
		{
			m_llUserID			= BitConverter.ToInt64(buff, 4);
		}

		if( onRegistUser != null )
			onRegistUser(buff);
		m_bReceivePacket = true;
	}

	/// <summary>
	/// Older login reply with no result field: ID at 0, country at 8, ruby at 12, coin at 16, pet
	/// at 20, character at 24, nickname from 28 to 60. Success is derived from a non-zero ID. Needs
	/// Start to have allocated m_LoginUser and m_UserState.
	/// </summary>
	public void On_LoginUser( byte[] buff )
	{
		int		i = 0;
		
		m_LoginUser.mllUserID	= BitConverter.ToInt64(buff, i);	i += 8;
		m_LoginUser.miCountryCode= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miRubyCnt	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCoinCnt	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCurPet		= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCurChar	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.mStrNickName= _Conv_ByteArray(buff, 28, NICKNAME_LEN);	
		
		
		if( m_LoginUser.mllUserID != 0 )
			m_LoginUser.miRet = 1;
		else
			m_LoginUser.miRet = 0;
		
		// The server's balances overwrite both the local save and the shared state, so readers of
		// either see the same counts.
		SaveLoad.instance.Set_RubyCoin( m_LoginUser.miRubyCnt, m_LoginUser.miCoinCnt );

		m_UserState.miRubyCnt = m_LoginUser.miRubyCnt;
		m_UserState.miCoinCnt = m_LoginUser.miCoinCnt;

		if( onLoginUser != null )
			onLoginUser(buff);
		m_bReceivePacket = true;
	}

	public void On_CheckNickName( byte[] buff )
	{
		m_retCheckNickName		= BitConverter.ToInt32(buff, 0);

		if( onCheckNickName != null )
			onCheckNickName(buff);
		m_bReceivePacket = true;
	}

	public void On_RegistScore( byte[] buff )
	{
		m_retRegistScore	= BitConverter.ToInt32(buff, 0);

		if( onRegistScore != null )
			onRegistScore(buff);
		m_bReceivePacket = true;
	}

	/// <summary>
	/// The world list reply is read as 2616 bytes: my score and rank (8), 50 entries of 52 bytes
	/// (2600), then my character and pet (8). A shorter buffer makes BitConverter throw out of this
	/// method before the callback runs, so m_bReceivePacket stays false.
	/// </summary>
	public void On_RankList( byte[] buff )
	{
		int		pos = 0;

		m_MyRankInfo.miMyScore	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_MyRankInfo.miMyRank	= BitConverter.ToInt32(buff, pos);
		pos += 4;

		// Creates an entry only if it is missing; Start already made all 50.
		for(int i=0; i<50; i++)
		{
			if( m_RankInfo[i] == null )
				m_RankInfo[i] = new _tagRankInfo();

			m_RankInfo[i].miScore			= BitConverter.ToInt32(buff, pos);
			pos += 4;
			m_RankInfo[i].miCountryCode = BitConverter.ToInt32(buff, pos);
			pos += 4;
			m_RankInfo[i].miCurChar		= BitConverter.ToInt32(buff, pos);
			pos += 4;
			m_RankInfo[i].miCurPet		= BitConverter.ToInt32(buff, pos);
			pos += 4;
			m_RankInfo[i].miUserLevel	= BitConverter.ToInt32(buff, pos);
			pos += 4;
			m_RankInfo[i].mStrNickName	= _Conv_ByteArray(buff, pos, NICKNAME_LEN);
			pos += NICKNAME_LEN;
		}

		m_MyRankInfo.miCurChar	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_MyRankInfo.miCurPet	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		
		SaveLoad.instance.Set_RankChar(m_MyRankInfo.miCurChar);
		SaveLoad.instance.Set_RankPet(m_MyRankInfo.miCurPet);

		// The reply is cached only when a listener is set. The cache array is sized by the first
		// reply and then reused, so later replies must be no longer than that first one for the
		// block copy to fit.
		if(	onRankList != null )
		{
			if( m_preWorldRankBuff == null )
				m_preWorldRankBuff = new byte[buff.Length];
			Buffer.BlockCopy(buff, 0, m_preWorldRankBuff, 0, buff.Length);
			onRankList(buff);
		}
		m_bReceivePacket = true;
	}

	/// <summary>
	/// The country list reply is read as 2608 bytes: my score and rank, then 50 entries of 52
	/// bytes, with no trailing character and pet. A parse error is appended to m_strException, and
	/// the method returns before the callback and before m_bReceivePacket is set.
	/// </summary>
	public void On_CountryRankList( byte[] buff )
	{
		int		pos = 0;
		
		m_MyCountryRankInfo.miMyScore	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_MyCountryRankInfo.miMyRank	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		
		try
		{			
			for(int i=0; i<50; i++)
			{
				if( m_CountryRankInfo[i] == null )
					m_CountryRankInfo[i] = new _tagRankInfo();
				
				m_CountryRankInfo[i].miScore			= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_CountryRankInfo[i].miCountryCode = BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_CountryRankInfo[i].miCurChar		= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_CountryRankInfo[i].miCurPet		= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_CountryRankInfo[i].miUserLevel	= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_CountryRankInfo[i].mStrNickName	= _Conv_ByteArray(buff, pos, NICKNAME_LEN);
				pos += NICKNAME_LEN;
			}		
		}
		catch( Exception e )
		{
			m_strException += " On_CountryRankList() - " + e.Message;
			return;
		}
		
		if(	onCountryRankList != null )
		{
			if( m_preNationalRankBuff == null )
				m_preNationalRankBuff = new byte[buff.Length];			
			Buffer.BlockCopy(buff, 0, m_preNationalRankBuff, 0, buff.Length);
			onCountryRankList(buff);
		}
		m_bReceivePacket = true;
	}

	/// <summary>
	/// The reply is three ints at offsets 0, 4 and 8: the result, then the new ruby and coin
	/// balances. The balances go to SaveLoad whatever the result is.
	/// </summary>
	public void On_BuyItem( byte[] buff )
	{
		m_UserState.miRet		= BitConverter.ToInt32(buff, 0);
		m_UserState.miRubyCnt	= BitConverter.ToInt32(buff, 4);
		m_UserState.miCoinCnt	= BitConverter.ToInt32(buff, 8);
		m_retBuyItem		= m_UserState.miRet;

		SaveLoad.instance.Set_RubyCoin( m_UserState.miRubyCnt, m_UserState.miCoinCnt );

		if(	onBuyItem != null )
			onBuyItem(buff);
		m_bReceivePacket = true;
	}

	public void On_SaveData( byte[] buff )
	{
		m_retSaveData	= BitConverter.ToInt32(buff, 0);

		if(	onSaveData != null )
			onSaveData(buff);
		m_bReceivePacket = true;
	}

	/// <summary>
	/// A positive result means the saved data follows from offset 4 and is handed to SaveLoad; zero
	/// or a negative result leaves local data untouched.
	/// </summary>
	public void On_LoadData( byte[] buff )
	{
		m_retLoadData	= BitConverter.ToInt32(buff, 0);

		if( m_retLoadData > 0 )
		{
			SaveLoad.instance.CopyFromBuff( buff, 4 );
		}

		if(	onLoadData != null )
			onLoadData(buff);
		m_bReceivePacket = true;
	}

	/// <summary>
	/// The reply is my previous rank (4 bytes), then 50 entries of 52 bytes, 2604 bytes in all.
	/// Entries are created on first use, because Start does not allocate this array's elements.
	/// Errors go to m_strException, as in the country list.
	/// </summary>
	public void On_CheckPrevRank( byte[] buff )
	{
		int		pos = 0;

		m_PrevMyRank = BitConverter.ToInt32(buff, pos);
		pos += 4;

		try
		{
			for(int i=0; i<50; i++)
			{
				if( m_PrevRankInfo[i] == null )
					m_PrevRankInfo[i] = new _tagRankInfo();
				
				m_PrevRankInfo[i].miScore			= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_PrevRankInfo[i].miCountryCode = BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_PrevRankInfo[i].miCurChar		= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_PrevRankInfo[i].miCurPet		= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_PrevRankInfo[i].miUserLevel	= BitConverter.ToInt32(buff, pos);
				pos += 4;
				m_PrevRankInfo[i].mStrNickName	= _Conv_ByteArray(buff, pos, NICKNAME_LEN);
				pos += NICKNAME_LEN;
			}
		}
		catch( Exception e )
		{
			m_strException += " On_CheckPrevRank() - " + e.Message;
			return;
		}

		if(	onCheckPrevRank != null )
			onCheckPrevRank(buff);
		m_bReceivePacket = true;
	}


	/// <summary>
	/// Builds the login time, steps back one day, and returns that day's week of the year using the
	/// current culture's week rule and first weekday. Because of the step back, a login on 1
	/// January counts in the last week of the previous year. Fields still at zero, as before any
	/// time reply, make the DateTime constructor throw.
	/// </summary>
	public int CalcWeek()
	{
		DateTime	date = new DateTime(m_loginTime.miYear, m_loginTime.miMonth, m_loginTime.miDay, m_loginTime.miHour, m_loginTime.miMin, m_loginTime.miSec);
		date = date.AddDays(-1);

		CalendarWeekRule	dateRule = CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule;
		DayOfWeek			firstDOW = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, dateRule, firstDOW);
	}

	/// <summary>
	/// The reply is 32 bytes: an 8-byte time value, then year, month, day, hour, minute and second
	/// as ints at offsets 8 to 28.
	/// </summary>
	public void On_CheckTime( byte[] buff )
	{
		int		pos = 0;

		m_llLoginTime		= BitConverter.ToInt64(buff, pos);
		pos += 8;
		m_loginTime.miYear	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_loginTime.miMonth	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_loginTime.miDay	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_loginTime.miHour	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_loginTime.miMin	= BitConverter.ToInt32(buff, pos);
		pos += 4;
		m_loginTime.miSec	= BitConverter.ToInt32(buff, pos);
		
		DateTime	date = new DateTime(m_loginTime.miYear, m_loginTime.miMonth, m_loginTime.miDay, m_loginTime.miHour, m_loginTime.miMin, m_loginTime.miSec);
		
		if(	onCheckTime != null )
			onCheckTime(buff);
		m_bReceivePacket = true;
	}
	
	/// <summary>
	/// The first three ints are the result and the new ruby and coin balances; the balances also go
	/// to SaveLoad.
	/// </summary>
	public void On_UpdateMoney2( byte[] buff )
	{
		int		pos = 0;
		
		m_UserState.miRet		=  	BitConverter.ToInt32(buff, pos);	pos += 4;
		m_UserState.miRubyCnt	= 	BitConverter.ToInt32(buff, pos);	pos += 4;
		m_UserState.miCoinCnt	= 	BitConverter.ToInt32(buff, pos);	pos += 4;
		int i32IAPRemoveOrUpdate =  BitConverter.ToInt32(buff, pos);	pos += 4;
		
		
		SaveLoad.instance.Set_RubyCoin( m_UserState.miRubyCnt, m_UserState.miCoinCnt );
		if(	onUpdateMoney2 != null )
			onUpdateMoney2(buff);
		m_bReceivePacket = true;
	}	

	/// <summary>
	/// Current login reply, 112 bytes: result at 0, user ID at 4, country at 12, ruby at 16, coin
	/// at 20, pet at 24, character at 28, level at 32, nickname from 36 to 68, an event count at
	/// 68, then five pairs of item code and sale percent from 72.
	/// </summary>
	public void On_LoginUserNew2( byte[] buff )
	{
		int		i = 0;
		
		m_LoginUser.miRet		 = BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.mllUserID	= BitConverter.ToInt64(buff, i);	i += 8;
		m_LoginUser.miCountryCode= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miRubyCnt	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCoinCnt	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCurPet		= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCurChar	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.miCurLevel	= BitConverter.ToInt32(buff, i);	i += 4;
		m_LoginUser.mStrNickName= _Conv_ByteArray(buff, i, NICKNAME_LEN);	i += NICKNAME_LEN;
			
		// A level of 0 or below is stored as 1 before it reaches SaveLoad.
		if( m_LoginUser.miCurLevel < 1 ) 
			m_LoginUser.miCurLevel = 1;
				
		Int32	i32EventCount	= BitConverter.ToInt32(buff, i);	i += 4;
			
		// Always reads five pairs whatever the count says, so the buffer must hold all 40 of these
		// bytes.
		for(int j=0; j<5; j++)
		{
			m_AddRubyEventInfo[j].miItemCode = BitConverter.ToInt32(buff, i);	i += 4;
			m_AddRubyEventInfo[j].miRubySalePer = BitConverter.ToInt32(buff, i);	i += 4;
		}
		
		SaveLoad.instance.Set_RubyCoin( m_LoginUser.miRubyCnt, m_LoginUser.miCoinCnt );
		SaveLoad.instance.Set_Level(m_LoginUser.miCurLevel);
		m_UserState.miRubyCnt = m_LoginUser.miRubyCnt;
		m_UserState.miCoinCnt = m_LoginUser.miCoinCnt;
		
		if( onLoginUserNew2 != null )
			onLoginUserNew2(buff);
		m_bReceivePacket = true;
	}
		
	/// <summary>
	/// Allocates the shared state that the reply handlers write into; a reply handled before Start
	/// has run would hit null objects. The world and country entries and the login nickname start
	/// as 32-char arrays, while the previous-rank entries are left null.
	/// </summary>
	void Start()
	{
		m_LoginUser		= new _tagLoginUserNew();
		m_LoginUser.mStrNickName = new char[NICKNAME_LEN];
		m_MyRankInfo	= new _tagMyRankInfo();
		m_MyCountryRankInfo	= new _tagMyRankInfo();
		m_RankInfo		= new _tagRankInfo[50];
		m_CountryRankInfo = new _tagRankInfo[50];
		m_PrevRankInfo  = new _tagRankInfo[50];
		m_UserState		= new _tagUserState();
		m_loginTime		= new _tagTime();
		m_AddRubyEventInfo = new _tagRubySaleInfo[5];
		
		for(int i=0; i<50; i++)
		{
			m_RankInfo[i]			= new _tagRankInfo();
			m_RankInfo[i].mStrNickName = new char[NICKNAME_LEN];
			m_CountryRankInfo[i]	= new _tagRankInfo();
			m_CountryRankInfo[i].mStrNickName = new char[NICKNAME_LEN];
		}
		for(int i=0; i<5; i++)
		{
			m_AddRubyEventInfo[i] = new _tagRubySaleInfo();
		}	
		m_bReceivePacket = false;
	}

	/// <summary>
	/// Takes the queued code, keeps it for a resend if the connection is lost, clears the queue and
	/// the reply flag, then calls the matching writer. The older money and login codes use the same
	/// writers as their newer forms, and an unknown code is dropped.
	/// </summary>
	void _send_Packet()
	{
		TWSocket.ePacketID packet = m_Send_packetCMD;
		m_Lastcmd = packet;
		m_Send_packetCMD = 0;
		m_bReceivePacket = false;

		switch( packet )
		{
			case TWSocket.ePacketID._eCSCheckNoti:
				_send_CheckNoti();
				break;
			case TWSocket.ePacketID._eCSRegistUser:
				_send_RegistUser();
				break;
			case TWSocket.ePacketID._eCSCheckNickName:
				_send_CheckNickName();
				break;
			case TWSocket.ePacketID._eCSLoginUser:
				_send_LoginUser();
				break;
			case TWSocket.ePacketID._eCSRegistScore:
				_send_RegistScore();
				break;
			case TWSocket.ePacketID._eCSRankList:
				_send_RankList();
				break;
			case TWSocket.ePacketID._eCSCountryRankList:
				_send_CountryRankList();
				break;
			case TWSocket.ePacketID._eCSBuyItem:
				_send_BuyItem();
				break;
			case TWSocket.ePacketID._eCSSaveData:
				_send_SaveData();
				break;
			case TWSocket.ePacketID._eCSLoadData:
				_send_LoadData();
				break;
			case TWSocket.ePacketID._eCSUpdateMoney:
				_send_UpdateMoney2();
				break;
			case TWSocket.ePacketID._eCSLoginUserNew:
				_send_LoginUserNew2();
				break;
			case TWSocket.ePacketID._eCSCheckPrevRank:
				_send_CheckPrevRank();
				break;
            case TWSocket.ePacketID._eCSCheckTime:
				_send_CheckTime();
				break;				
			case TWSocket.ePacketID._eCSUpdateMoney2:
				_send_UpdateMoney2();
				break;
			case TWSocket.ePacketID._eCSLoginUserNew2:
				_send_LoginUserNew2();
				break;
		}
	}

	/// <summary>
	/// With nothing queued it does nothing. With a request queued, it sends at once if connected.
	/// Otherwise it registers the connection callbacks, starts one connect, and keeps checking on
	/// later frames until the socket reports connected.
	/// </summary>
	void Update()
	{
		if(  m_Send_packetCMD != 0 )
		{
			if( EventObj.Instance.IsConnected() )
			{
				m_bTryConnect = false;
				_send_Packet();
			}
			else
			{
				if( !m_bTryConnect )
				{
					EventObj.Instance.onConnect = On_Connect;
					EventObj.Instance.onConnectError = On_ConnectError;
					EventObj.Instance.onDisconnect = On_Disconnect;
					EventObj.Instance.Connect();
					m_bTryConnect = true;
				}
			}
		}
	}


	/// <summary>
	/// Toggled by the Debug button; while false, only that button is drawn.
	/// </summary>
	bool		m_GUIDebug = false;
	/// <summary>
	/// Debug panel: buttons stack upward from the bottom-left, each a third of the screen wide and
	/// a twentieth tall. On a 1080 by 1920 screen they are 360 by 96 with font size 21. The x
	/// position ScreenWidth-buttonWidth works out to 0, because ScreenWidth was replaced by the
	/// button width.
	/// </summary>
	void ServerTest_UI()
	{
		int		ScreenWidth = Screen.width;
		int		ScreenHeight = Screen.height;
		int		buttonWidth = ScreenWidth / 3;
		int		buttonHeight = ScreenHeight / 20;
		GUI.skin.button.fontSize = ScreenWidth / 50;

		ScreenWidth = buttonWidth;

		if( m_GUIDebug )
		{
			if( GUI.Button(new Rect(0, 100, Screen.width, 100), "EXCEPTION : " + m_strException ) )
			{
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight, buttonWidth, buttonHeight), "Version :" + m_iServerVersion + " / " + m_strNotifyURL ) )
			{
				Send_CheckNoti();
				SerializeTest();
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*2, buttonWidth, buttonHeight), "LogIn : " + m_LoginUser.mllUserID + " / " + new string(m_LoginUser.mStrNickName) ) )
			{
				Send_LoginUser();
			}			
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*3, buttonWidth, buttonHeight), "CheckNick : " + m_retCheckNickName ) )
			{
				Send_CheckNickName("TestNick");
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*4, buttonWidth, buttonHeight), "RegistUser : " + m_llUserID ) )
			{
				Send_RegistUser("TestNick");
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*5, buttonWidth, buttonHeight), "RegistScore : " + m_retRegistScore) )
			{
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*6, buttonWidth, buttonHeight), "RankList : " + m_MyRankInfo.miMyRank) )
			{
				Send_RankList();
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*7, buttonWidth, buttonHeight), "CountryRankList : " + m_MyCountryRankInfo.miMyRank) )
			{
				Send_CountryRankList();
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*8, buttonWidth, buttonHeight), "Buy Ruby 49900won: " + m_UserState.miRubyCnt + " : " + m_retBuyItem ) )
			{
				Send_BuyItem(1004);
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*9, buttonWidth, buttonHeight), "Buy Coin 750000: " + m_UserState.miCoinCnt + " : " + m_retBuyItem ) )
			{	
				Send_BuyItem(2005);
			}		
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*10, buttonWidth, buttonHeight), "SaveData : " + m_retSaveData ) )
			{	
				Send_SaveData();
			}		
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*11, buttonWidth, buttonHeight), "LoadData : " + m_retLoadData ) )
			{	
				Send_LoadData();
			}		
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*12, buttonWidth, buttonHeight), "Buy Nyang  : " + m_UserState.miRubyCnt + " / " + m_UserState.miCoinCnt + " : " + m_retBuyItem ) )
			{	
				Send_BuyItem(6400);
			}
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*13, buttonWidth, buttonHeight), "Buy ShowTime  : " + m_UserState.miRubyCnt + " / " + m_UserState.miCoinCnt + " : " + m_retBuyItem ) )
			{	
				Send_BuyItem(7006);
			}
			// Queues ten requests in one click; each call overwrites the pending code, so only the
			// last, Send_BuyItem(7006), reaches Update.
			if( GUI.Button(new Rect(ScreenWidth-buttonWidth, ScreenHeight-buttonHeight*14, buttonWidth, buttonHeight), "OneShot Test" ) )
			{	
				Send_CheckNoti();
				Send_CheckNickName("TestNick");
				Send_RegistUser("TestNick");
				Send_LoginUser();
				Send_RankList();
				Send_CountryRankList();
				Send_BuyItem(2005);
				Send_SaveData();
				Send_LoadData();		
				Send_BuyItem(7006);
			}		
		}
		// Always drawn, at Screen.width-100, as a square whose side is the button height.
		if( GUI.Button(new Rect(Screen.width-100, ScreenHeight-buttonHeight, buttonHeight, buttonHeight), "Debug" ) )
		{	
			m_GUIDebug = !m_GUIDebug;
		}		
	}


	void OnGUI()
	{
	}

	/// <summary>
	/// Copies the current save data into a memory stream, the same bytes that _send_SaveData would
	/// send, then closes the stream.
	/// </summary>
	void SerializeEncode_SaveData()
	{
		MemoryStream		memStream = new MemoryStream();
		byte[]				saveBuff = new byte[10240];
		int					i32SavedSize = SaveLoad.instance.CopyToBuff(saveBuff);
		
		memStream.Write(saveBuff, 0, i32SavedSize);
		
		memStream.Close();
	}


	void SerializeDecode_SaveData()
	{
		SaveLoad		saveData = new SaveLoad();
		MemoryStream	memStream = new MemoryStream();
		saveData.CopyFromBuff(memStream.ToArray(), 0);
				
		memStream.Close();
	}
	
	void SerializeTest()
	{
	}
	
}

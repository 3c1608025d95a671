using System.Net.Sockets;

public class TWSocket
{
	public enum ePacketID
	{
		_eCSCheckNoti = 2000,
		_eCSRegistUser = 2001,
		_eCSCheckNickName = 2002,
		_eCSLoginUser = 2003,
		_eCSRegistScore = 2004,
		_eCSRankList = 2005,
		_eCSCountryRankList = 2006,
		_eCSBuyItem = 2007,
		_eCSUpdateMoney = 2008,
		_eCSSaveData = 2009,
		_eCSLoadData = 2010,
		_eCSCheckPrevRank = 2011,
		_eCSCheckTime = 2012,
		_eCSLoginUserNew = 2013,
		_eCSUpdateMoney2 = 2017,
		_eCSLoginUserNew2 = 2018
	};

	public TcpClient mClient;

	public void WriteHeader(int _id, int _size)
	{
	}
}

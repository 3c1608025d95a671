using System;
using System.Net.Sockets;

/// <summary>
/// The client socket. Every packet, both ways, starts with its id and its body size as
/// little-endian ints; netManager writes the body to mClient's stream after WriteHeader.
/// </summary>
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

	public const int HEADER_SIZE = 8;

	public TcpClient mClient;
	// 응답을 기다리는 요청 수
	public int mWaitCount = 0;

	public void WriteHeader(int _id, int _size)
	{
		byte[] header = new byte[HEADER_SIZE];
		Array.Copy(BitConverter.GetBytes(_id), 0, header, 0, 4);
		Array.Copy(BitConverter.GetBytes(_size), 0, header, 4, 4);
		mClient.GetStream().Write(header, 0, HEADER_SIZE);
		mWaitCount++;
	}
}

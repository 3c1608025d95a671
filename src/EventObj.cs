/*
 * Connect swaps in a fresh TcpClient and starts a background thread that connects to it and then
 * reads framed replies in a loop. Each reply goes onto a locked queue with its packet id; 0 marks
 * a finished connect and negative ids mark errors. Update drains that queue on the game's thread.
 * It sets the connected flag, retries a failed connect after a delay, reconnects a lost link only
 * while mWaitCount is above 0, or passes the body to the delegate for its id. The current
 * mSocket.mClient serves as the connection's identity: Close nulls it, and Enqueue drops anything
 * from a client that is no longer current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game server connection. Connect opens a TCP link to the host and port of the "server"
/// setting (Resources/server.txt). A worker thread reads the replies, and Update hands each to the
/// callback of its packet id on the game's thread.
/// </summary>
public class EventObj : MonoBehaviour
{
	private const string SERVER_SETTING = "server";

	// 연결이 끊겼을 때 응답을 기다리던 요청이 있으면 (netManager 가 다시 보낸다)
	public const int ERROR_CONNECT = 1;
	/// <summary>
	/// Update checks for the negated codes (-1 for a failed connect, -4 for a lost link) and for 0
	/// on a successful connect, so none of these three reaches Get_Callback.
	/// </summary>
	public const int ERROR_LOST = 4;
	// 연결에 실패하면 이 시간(초) 뒤에 다시 연결한다
	private const float CONNECT_RETRY_WAIT = 1f;

	public TWSocket mSocket = new TWSocket();

	/// <summary>
	/// These are invoked only from Update or Close on the game's thread, never from the worker;
	/// onDisconnect always receives "close".
	/// </summary>
	public Action onConnect;
	public Action<int> onConnectError;
	public Action<string> onDisconnect;

	/// <summary>
	/// Get_Callback picks one of these by packet id; if that delegate is null, the reply is read
	/// and dropped.
	/// </summary>
	public netManager.delegateReceiveBuff onCheckNoti;
	public netManager.delegateReceiveBuff onRegistUser;
	public netManager.delegateReceiveBuff onLoginUser;
	public netManager.delegateReceiveBuff onLoginUserNew2;
	public netManager.delegateReceiveBuff onCheckNickName;
	public netManager.delegateReceiveBuff onRegistScore;
	public netManager.delegateReceiveBuff onRankList;
	public netManager.delegateReceiveBuff onCountryRankList;
	public netManager.delegateReceiveBuff onBuyItem;
	public netManager.delegateReceiveBuff onSaveData;
	public netManager.delegateReceiveBuff onLoadData;
	public netManager.delegateReceiveBuff onCheckPrevRank;
	public netManager.delegateReceiveBuff onCheckTime;
	public netManager.delegateReceiveBuff onUpdateMoney2;

	// 작업 스레드에서 받은 것 : 패킷 id 와 내용 (0 연결됨, 음수 오류)
	private Queue<KeyValuePair<int, byte[]>> m_recvQueue = new Queue<KeyValuePair<int, byte[]>>();
	private bool m_bConnected = false;

	private static EventObj _instance;

	public static EventObj Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(EventObj)) as EventObj;

				if (!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "EventObj";
					_instance = obj.AddComponent(typeof(EventObj)) as EventObj;

					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	public bool IsConnected()
	{
		// True only after Update has handled the 0 entry for this client and while TcpClient still
		// reports its socket connected.
		return m_bConnected && mSocket.mClient != null && mSocket.mClient.Connected;
	}

	public void Connect()
	{
		// Closing first leaves the new client as the only current one and clears entries queued by
		// the earlier connection.
		Close();

		TextAsset setting = Resources.Load(SERVER_SETTING, typeof(TextAsset)) as TextAsset;
		// The text is trimmed before it is split at ':' into host and port, so a newline after the
		// port does no harm.
		string[] hostPort = setting.text.Trim().Split(':');

		TcpClient client = new TcpClient();
		client.NoDelay = true;
		// Stored before the thread starts, so Enqueue accepts this client's events from the first
		// one.
		mSocket.mClient = client;
		mSocket.mWaitCount = 0;

		Thread thread = new Thread(() => Receive(client, hostPort[0], int.Parse(hostPort[1])));
		thread.IsBackground = true;
		thread.Start();
	}

	public void Close()
	{
		if (mSocket.mClient == null) return;

		// The worker's blocked read then throws, and its ERROR_LOST entry is dropped because
		// mClient no longer matches.
		mSocket.mClient.Close();
		mSocket.mClient = null;
		lock (m_recvQueue)
		{
			m_recvQueue.Clear();
		}
		// onDisconnect fires only if the connect had completed; closing a connect that is still in
		// progress is silent.
		if (m_bConnected)
		{
			m_bConnected = false;
			if (onDisconnect != null) onDisconnect("close");
		}
	}

	void Receive(TcpClient _client, string _host, int _port)
	{
		try
		{
			_client.Connect(_host, _port);
		}
		catch (Exception)
		{
			Enqueue(_client, -ERROR_CONNECT, null);
			return;
		}
		Enqueue(_client, 0, null);

		try
		{
			NetworkStream stream = _client.GetStream();
			byte[] header = new byte[TWSocket.HEADER_SIZE];
			while (true)
			{
				// A header holds the packet id as its first int and the body length at byte 4, in
				// the machine's byte order. A length of 12 reads exactly 12 more bytes, and 0
				// gives an empty body.
				ReadFully(stream, header);
				byte[] body = new byte[BitConverter.ToInt32(header, 4)];
				ReadFully(stream, body);
				Enqueue(_client, BitConverter.ToInt32(header, 0), body);
			}
		}
		catch (Exception)
		{
			// Any failure, including the one Close causes, ends the thread with a single
			// ERROR_LOST entry.
			Enqueue(_client, -ERROR_LOST, null);
		}
	}

	static void ReadFully(NetworkStream _stream, byte[] _buff)
	{
		int pos = 0;
		while (pos < _buff.Length)
		{
			// Read may return fewer bytes than asked, so the loop runs until the buffer is full; 0
			// means the peer closed the connection.
			int read = _stream.Read(_buff, pos, _buff.Length - pos);
			if (read <= 0) throw new IOException("the server closed the connection");
			pos += read;
		}
	}

	void Enqueue(TcpClient _client, int _id, byte[] _body)
	{
		lock (m_recvQueue)
		{
			// 닫힌 연결에서 온 것은 버린다
			if (_client == mSocket.mClient) m_recvQueue.Enqueue(new KeyValuePair<int, byte[]>(_id, _body));
		}
	}

	void Update()
	{
		while (true)
		{
			KeyValuePair<int, byte[]> recv;
			lock (m_recvQueue)
			{
				// The lock covers only the dequeue, so callbacks run unlocked while the worker
				// keeps queuing. A Close inside a callback empties the queue, and the next pass
				// returns.
				if (m_recvQueue.Count == 0) return;
				recv = m_recvQueue.Dequeue();
			}

			if (recv.Key == 0)
			{
				m_bConnected = true;
				if (onConnect != null) onConnect();
			}
			else if (recv.Key == -ERROR_CONNECT)
			{
				// Nulling the client makes Connect's own Close a no-op. Invoke then calls Connect
				// by name after CONNECT_RETRY_WAIT, repeating until a connect succeeds.
				mSocket.mClient = null;
				if (onConnectError != null) onConnectError(ERROR_CONNECT);
				Invoke("Connect", CONNECT_RETRY_WAIT);
			}
			else if (recv.Key == -ERROR_LOST)
			{
				int waitCount = mSocket.mWaitCount;
				Close();
				// Each reply lowers mWaitCount by one. The link is reopened only while the count
				// is above 0; otherwise it stays closed after onDisconnect.
				if (waitCount > 0)
				{
					if (onConnectError != null) onConnectError(ERROR_LOST);
					Connect();
				}
			}
			else
			{
				mSocket.mWaitCount--;
				// An id with no case in Get_Callback gives null, so its body is dropped, though
				// the count above has already been lowered.
				netManager.delegateReceiveBuff callback = Get_Callback((TWSocket.ePacketID)recv.Key);
				if (callback != null) callback(recv.Value);
			}
		}
	}

	netManager.delegateReceiveBuff Get_Callback(TWSocket.ePacketID _id)
	{
		switch (_id)
		{
			case TWSocket.ePacketID._eCSCheckNoti: return onCheckNoti;
			case TWSocket.ePacketID._eCSRegistUser: return onRegistUser;
			case TWSocket.ePacketID._eCSCheckNickName: return onCheckNickName;
			case TWSocket.ePacketID._eCSLoginUser: return onLoginUser;
			case TWSocket.ePacketID._eCSRegistScore: return onRegistScore;
			case TWSocket.ePacketID._eCSRankList: return onRankList;
			case TWSocket.ePacketID._eCSCountryRankList: return onCountryRankList;
			case TWSocket.ePacketID._eCSBuyItem: return onBuyItem;
			case TWSocket.ePacketID._eCSSaveData: return onSaveData;
			case TWSocket.ePacketID._eCSLoadData: return onLoadData;
			case TWSocket.ePacketID._eCSCheckPrevRank: return onCheckPrevRank;
			case TWSocket.ePacketID._eCSCheckTime: return onCheckTime;
			case TWSocket.ePacketID._eCSUpdateMoney2: return onUpdateMoney2;
			case TWSocket.ePacketID._eCSLoginUserNew2: return onLoginUserNew2;
		}
		return null;
	}
}

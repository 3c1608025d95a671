using System;
using UnityEngine;

public class EventObj : MonoBehaviour
{
	public TWSocket mSocket;

	public Action onConnect;
	public Action<int> onConnectError;
	public Action<string> onDisconnect;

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

	private static EventObj _instance;

	public static EventObj Instance
	{
		get
		{
			if (!_instance)
			{
				GameObject obj = new GameObject("EventObj");
				_instance = obj.AddComponent<EventObj>();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}

	public bool IsConnected()
	{
		return false;
	}

	public void Connect()
	{
	}

	public void Close()
	{
	}
}

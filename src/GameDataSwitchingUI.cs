/*
 * Requests game data loads and saves through netManager; the load callback ignores the received
 * bytes and disconnects.
 */
using UnityEngine;

public class GameDataSwitchingUI : MonoBehaviour
{
	void Start()
	{
	}

    void Update()
	{

	}

	public void Load_Data()
	{
		netManager.Instance.onLoadData = onLoadData;
		netManager.Instance.Send_LoadData ();
		return;

	}

	public void onLoadData(byte[] buff)
	{
		netManager.Instance.Disconnect();
	}

	public void Save_Data()
	{
		netManager.Instance.Send_SaveData ();
		return;

	}



}

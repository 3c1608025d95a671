/*
 * Grants the daily gift when the popup closes: 1 ruby and 30 treasure points, with the claim time
 * set to now. The change goes through netManager. onUpdateMoney saves, and onSaveData refreshes
 * the top bar and the treasure point before disconnecting.
 */
using UnityEngine;

public class popup_dailygift : MonoBehaviour {

	// Use this for initialization
	void Start () {
        base.gameObject.transform.localPosition = new Vector3(0, 0, -150);
		// The back key runs Close, so it grants the gift just like On_Ok does, only without the
		// sound.
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Close");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void onSaveData(byte[] buff)
    {
        GameObject.Find("100_Top_Panel(Clone)").SendMessage("Init_SetTop");
        GameObject.Find("002_Main_Panel(Clone)").SendMessage("Update_TreasurePoint");
        netManager.Instance.Disconnect();
    }

    void onUpdateMoney(byte[] buff)
    {
        netManager.Instance.onSaveData = this.onSaveData;
        SaveLoad.instance.Save_Data();
    }

	void On_Ok()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Close();
	}

	void Close()
	{
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		Destroy(this.gameObject);

		SaveLoad.instance.dailygiftTime = System.DateTime.Now;
		SaveLoad.instance.Plus_Ruby(1);
		SaveLoad.instance.Plus_Treasure(30);

        netManager.Instance.onUpdateMoney2 = onUpdateMoney;
        netManager.Instance.Send_UpdateMoney(1, 0, SaveLoad.instance.Get_Level());
	}

}

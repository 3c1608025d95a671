/*
 * Runs the ruby shop panel: opening it loads per-item promotion values from the server, and a
 * purchase goes either through the native store on Android or straight to a server money update
 * elsewhere. The `netManager.Instance.onUpdateMoney2` callback doubles as a "purchase in progress"
 * flag; while it is set, new purchases and closing the panel are both refused. A successful
 * purchase chains `BuyRuby_Complete` → `onBuyItem` → `onSaveData`, and `onSaveData` clears the
 * flag and closes the panel. `BuyRuby_Failed` and `BuyRuby_Cancel` restore the confirm window and
 * show the matching popup.
 */
using UnityEngine;

public class Gameruby : MonoBehaviour {
	public GameObject confirmWindow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InSide() {
		// Clears any stale in-progress flag so the shop can be used and closed again after it
		// reopens.
		netManager.Instance.onUpdateMoney2 = null;

		if(mPopupInfo==null){
			// The popup is created only once and reused on later openings.
			mPopupInfo = (GameObject)Instantiate((GameObject)Resources.Load("prefabs/011_Popup_Panel"));
		}
		mPopupInfo.transform.localPosition = new Vector3(mPopupInfo.transform.localPosition.x, mPopupInfo.transform.localPosition.y, -200f);

		Util.Move_Panel(gameObject, true);
		// Registers `OutSide` as this panel's cancel action; `OutSide` removes it again.
		androidMng.Instance.Insert_ProcCancel (gameObject, "OutSide");

		// The callback must be assigned before the request is sent, so that the reply reaches
		// `onPromotion`.
		netManager.Instance.onLoginUserNew2 = new netManager.delegateReceiveBuff (onPromotion);
		netManager.Instance.Send_LoginUserNew2 ();

		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
	}

	void onPromotion (byte[] buff) {
		netManager.Instance.Disconnect ();
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);

		// The cells map to the event info in reverse order: `cell_ruby5` reads entry 0 and
		// `cell_ruby1` reads entry 4.
		for(int i=5; i>0; i--) {
			GameObject.Find("cell_ruby"+i).GetComponent<shop_item>().
				SetPromotion(netManager.Instance.m_AddRubyEventInfo[5-i].miRubySalePer);
			Debug.Log("i = "+i+" code = "+netManager.Instance.m_AddRubyEventInfo[5-i].miItemCode + " / add = "+ netManager.Instance.m_AddRubyEventInfo[5-i].miRubySalePer);
		}
	}

	void OutSide() {
		// Closing is refused while a purchase is in progress, so the loading state cannot be left
		// behind.
		if(netManager.Instance.onUpdateMoney2 != null) return;
		Util.Move_Panel(gameObject, false);
		androidMng.Instance.Delete_ProcCancel (gameObject);

		revival_popup script;
		script = GameObject.Find("16_1up_popup_panel").GetComponent<revival_popup>();
		// Closing this panel always hands over to the revival popup.
		script.InSide();
	}

	void Set_BuyRuby1()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		Set_BuyRuby(0);
	}

	void Set_BuyRuby2()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		Set_BuyRuby(1);
	}

	void Set_BuyRuby3()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		Set_BuyRuby(2);
	}

	void Set_BuyRuby4()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		Set_BuyRuby(3);
	}

	void Set_BuyRuby5()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		Set_BuyRuby(4);
	}

	int m_selectruby;
	void Set_BuyRuby(int _index)
	{
		// Ignores taps while an earlier purchase is still waiting for the server.
		if(netManager.Instance.onUpdateMoney2 != null) return;
		m_selectruby = _index;
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);

		if (Application.platform == RuntimePlatform.Android)
		{
			// The confirm window stays hidden while the native store runs; `BuyRuby_Failed` and
			// `BuyRuby_Cancel` show it again.
			confirmWindow.SetActive(false);
			GameObject.Find("nativeManager").SendMessage("buyItem", m_selectruby, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			BuyRuby_Complete();
		}
	}

	public void BuyRuby_Complete()
	{
		Util.Move_Panel("100_buyruby_panel", false);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);

		// Setting this callback also raises the in-progress flag that blocks `Set_BuyRuby` and
		// `OutSide` until `onSaveData` clears it.
		netManager.Instance.onUpdateMoney2 = new netManager.delegateReceiveBuff (onBuyItem);
		netManager.Instance.Send_UpdateMoney(0,0, SaveLoad.instance.Get_Level());
	}

	void onBuyItem(byte[] buff) {
		int count = 0;
		// Maps the chosen index 0–4 to 10, 50, 100, 300 or 500 rubies; any other index adds 0.
		if(m_selectruby == 0) count = 10;
		else if(m_selectruby == 1) count = 50;
		else if(m_selectruby == 2) count = 100;
		else if(m_selectruby == 3) count = 300;
		else if(m_selectruby == 4) count = 500;

		// Takes the ruby and coin counts from the server's user state first, then adds the
		// purchased amount on top.
		SaveLoad.instance.Set_RubyCoin(netManager.Instance.m_UserState.miRubyCnt, netManager.Instance.m_UserState.miCoinCnt);
		//Ruby Count
		SaveLoad.instance.Plus_Treasure(count);
		SaveLoad.instance.Save_Data();

		netManager.Instance.onSaveData = new netManager.delegateReceiveBuff (onSaveData);
	}

	void onSaveData(byte[] buff) {
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.SUCCESS_RUBY);

		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);

		netManager.Instance.Disconnect();
		// Must be cleared before `OutSide`, otherwise `OutSide` returns early and the panel stays
		// open.
		netManager.Instance.onUpdateMoney2 = null;
		OutSide();
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
	}

	public void BuyRuby_Failed()
	{
		Util.Move_Panel("100_buyruby_panel", false);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);

		// `onUpdateMoney2` is left untouched here, because it is only set once `BuyRuby_Complete`
		// runs.
		confirmWindow.SetActive(true);

		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.FAILED_RUBY);

		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
	}

	public void BuyRuby_Cancel()
	{
		Util.Move_Panel("100_buyruby_panel", false);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);

		confirmWindow.SetActive(true);

		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.CANCEL_RUBY);

		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
	}

	/**************************************** PromotionRuby ****************************************/
	private GameObject mPopupInfo;


}

/*
 * Tapping a pack records its index and asks the billing bridge to buy it; the bridge later calls
 * BuyRuby_Complete, BuyRuby_Failed or BuyRuby_Cancel. Completion sends UpdateMoney with zero
 * amounts. Its reply copies the server's ruby and coin counts into SaveLoad, adds the pack's
 * rubies and saves. The save's reply refreshes the top bar, shows the success popup and clears
 * onUpdateMoney2, which unlocks the next purchase.
 */
using UnityEngine;

/// <summary>
/// The ruby tab of the shop: five packs of 10, 50, 100, 300 and 500 rubies, bought for money through
/// the billing bridge "nativeManager" on every platform; only the bridge's BuyRuby_Complete pays.
/// SetPromotion shows each pack's sale bonus from the promotion netManager fetched.
/// </summary>
public class shop_ruby : MonoBehaviour
{
	public GameObject confirmWindow;

	/// <summary>
	/// Indexed by m_selectruby: Set_BuyRuby1 passes 0 and so picks 10, while Set_BuyRuby5 passes 4
	/// and picks 500.
	/// </summary>
	private int[] _rubyCount = { 10, 50, 100, 300, 500 };
	private int m_selectruby;

	public void SetPromotion()
	{
		// Runs from cell_ruby5 down to cell_ruby1, so cell_ruby5 gets promotion entry 0 and
		// cell_ruby1 gets entry 4.
		for(int i=5; i>0; i--) {
			transform.FindChild("cell_ruby"+i).GetComponent<shop_item>().SetPromotion(netManager.Instance.m_AddRubyEventInfo[5-i].miRubySalePer);
		}
	}

	void Set_BuyRuby1() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyRuby(0); }
	void Set_BuyRuby2() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyRuby(1); }
	void Set_BuyRuby3() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyRuby(2); }
	void Set_BuyRuby4() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyRuby(3); }
	void Set_BuyRuby5() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyRuby(4); }

	void Set_BuyRuby(int _index)
	{
		// A non-null handler means an earlier purchase is still waiting for the server, so this
		// tap is ignored.
		if(netManager.Instance.onUpdateMoney2 != null) return;
		m_selectruby = _index;
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);

		// Stays hidden until Set_BuyRubyEnd or onSaveData shows it again.
		confirmWindow.SetActive(false);
		GameObject.Find("nativeManager").SendMessage("buyItem", m_selectruby, SendMessageOptions.DontRequireReceiver);
	}

	// 결제 완료 : 서버의 루비 수를 받아온다
	public void BuyRuby_Complete()
	{
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);

		netManager.Instance.onUpdateMoney2 = new netManager.delegateReceiveBuff (onBuyItem);
		// The ruby and coin deltas are zero, so this request only fetches the balances.
		netManager.Instance.Send_UpdateMoney(0,0, SaveLoad.instance.Get_Level());
	}

	void onBuyItem(byte[] buff)
	{
		SaveLoad.instance.Set_RubyCoin(netManager.Instance.m_UserState.miRubyCnt, netManager.Instance.m_UserState.miCoinCnt);
		// Adds the count of the selected pack; for example, index 2 adds 100.
		SaveLoad.instance.Plus_Treasure(_rubyCount[m_selectruby]);
		SaveLoad.instance.Save_Data();

		netManager.Instance.onSaveData = new netManager.delegateReceiveBuff (onSaveData);
	}

	void onSaveData(byte[] buff)
	{
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.SUCCESS_RUBY);
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);

		netManager.Instance.Disconnect();
		netManager.Instance.onUpdateMoney2 = null;
		confirmWindow.SetActive(true);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
	}

	public void BuyRuby_Failed()
	{
		Set_BuyRubyEnd(POPUP_TYPE.FAILED_RUBY);
	}

	public void BuyRuby_Cancel()
	{
		Set_BuyRubyEnd(POPUP_TYPE.CANCEL_RUBY);
	}

	void Set_BuyRubyEnd(POPUP_TYPE _type)
	{
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		confirmWindow.SetActive(true);

		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", _type);
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
	}
}

/*
 * Runs a shop panel with ruby, gold and paddle tabs. Show acts only when the visibility actually
 * changes. Opening registers Exit as the cancel handler and requests promotion data, with a
 * loading icon shown until onPromotion arrives. Choosing a tab moves that tab in and the other two
 * out; the ruby tab also re-requests promotions.
 */
using UnityEngine;

public class ShopWindow : MonoBehaviour {
	
	public GameObject rubyTab;
	public GameObject goldTab;
	public GameObject paddleTab;

	/// <summary>
	/// Starts as _NONE, so the first SetType with a real tab always applies it.
	/// </summary>
	private SHOPTAB_TYPE m_type = SHOPTAB_TYPE._NONE;

	private bool m_bflag = false;
	
	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// The tab is set before showing; SetType skips a tab that is already current.
	/// </summary>
	public void Show(bool flag, SHOPTAB_TYPE type)
	{
		SetType (type);
		Show (flag);
	}

	public void Show(bool flag)
	{
		// Repeated calls with the same state are ignored, so the cancel handler is not registered
		// twice.
		if (m_bflag == flag) return;

		Util.Move_Panel (gameObject, flag);
		
		if (flag) {
			androidMng.Instance.Insert_ProcCancel (gameObject, "Exit");
			
			// pull promotion
			netManager.Instance.onLoginUserNew2 = new netManager.delegateReceiveBuff(onPromotion);			
			// The callback is assigned before the request, so the reply is handled by onPromotion.
			netManager.Instance.Send_LoginUserNew2();		
			Util.Move_Panel (GameObject.FindGameObjectWithTag ("LOADING_ICON"), true);
		}
		else
			androidMng.Instance.Delete_ProcCancel ();

		m_bflag = flag;
	}

	void Exit()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Show (false);
	}

	void RubyTabClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		m_type = SHOPTAB_TYPE._RUBY;
		SetTab ();

		// pull promotion
		netManager.Instance.onLoginUserNew2 = new netManager.delegateReceiveBuff(onPromotion);			
		netManager.Instance.Send_LoginUserNew2();		
		Util.Move_Panel (GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
	}

	void GoldTabClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		m_type = SHOPTAB_TYPE._GOLD;
		SetTab ();
	}

	void PaddleTabClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		m_type = SHOPTAB_TYPE._PADDLE;
		SetTab ();
	}

	public void SetType(SHOPTAB_TYPE type)
	{
		if (type == m_type) return;

		m_type = type;
		SetTab ();
	}

	private void SetTab()
	{
		// _NONE leaves all three tabs untouched.
		switch (m_type) {
		case SHOPTAB_TYPE._RUBY:
			Util.Move_Panel (rubyTab, true);
			Util.Move_Panel (goldTab, false);
			Util.Move_Panel (paddleTab, false);
			break;

		case SHOPTAB_TYPE._GOLD:
			Util.Move_Panel (rubyTab, false);
			Util.Move_Panel (goldTab, true);
			Util.Move_Panel (paddleTab, false);
			break;

		case SHOPTAB_TYPE._PADDLE:
			Util.Move_Panel (rubyTab, false);
			Util.Move_Panel (goldTab, false);
			Util.Move_Panel (paddleTab, true);
			break;
		}
	}	

	/// <summary>
	/// Disconnects and hides the loading icon before applying the promotion to the ruby tab; buff
	/// is not read.
	/// </summary>
	void onPromotion(byte[] buff) {
		netManager.Instance.Disconnect();
		Util.Move_Panel (GameObject.FindGameObjectWithTag ("LOADING_ICON"), false);
		rubyTab.GetComponent<shop_ruby> ().SetPromotion ();		
	}
}

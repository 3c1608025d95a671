/*
 * Panel shown when paddles run out. Show_NoPaddle slides it in and registers Hide_NoPaddle with
 * androidMng, and Hide_NoPaddle reverses both steps.
 */
using UnityEngine;

public class menu_nopaddle : MonoBehaviour {

	private GameObject mGameController;
	
	private bool m_isActive;
	
	private tk2dTextMesh m_timetext;
	
	public void Init ()
	{
		mGameController = GameObject.FindGameObjectWithTag ("GameController");
	}

	private void Show_NoPaddle() {
		m_isActive = true;
		
		Util.Move_Panel (this.gameObject.name, true);
		
		androidMng.Instance.Insert_ProcCancel (this.gameObject, "Hide_NoPaddle");
		
		Set_NoPaddle ();
	}
	
	private void Hide_NoPaddle() {
		m_isActive = false;
		
		Util.Move_Panel (this.gameObject.name, false);
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
		
		if( m_timetext != null )
			m_timetext = null;
	}
	
	// Update is called once per frame
	void Update () {
		if( m_isActive == false ) return;
	}
	
	private void Set_NoPaddle() {
		

	}
	
	private void Set_NoPaddle_Ok() {
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		// The panel is hidden and its androidMng entry removed before the GameController is sent
		// Show_Pad.
		Hide_NoPaddle ();
		GameObject.FindGameObjectWithTag ("GameController").SendMessage ("Show_Pad");
	}
}

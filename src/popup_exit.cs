/*
 * Asks whether to quit. While the popup is open a banner ad is shown, the loading icon is hidden
 * and the back key runs Close. On_Yes asks androidMng to exit, while On_No and Close hide the
 * banner and destroy the popup.
 */
using UnityEngine;

public class popup_exit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GoogleMobileAdsDemoScript.ShowBanner();

		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"),false);

		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Close");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void On_Yes()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GoogleMobileAdsDemoScript.HideBanner();

		androidMng.Instance.SystemExit();

		Destroy(this.gameObject);
	}

	void On_No()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Close();
	}

	void Close()
	{
		androidMng.Instance.Delete_ProcCancel();
		GoogleMobileAdsDemoScript.HideBanner();
		Destroy(this.gameObject);
	}
}

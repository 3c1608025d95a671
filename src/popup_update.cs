/*
 * Forced-update popup: both the OK button and the back key end in Close, which removes the
 * back-key handler and quits the app, with OK first disconnecting and opening the store page.
 */
using UnityEngine;

public class popup_update : MonoBehaviour {

	// Use this for initialization
	void Start () {
        androidMng.Instance.Insert_ProcCancel(gameObject, "Close");

    }
	
	// Update is called once per frame
    void Update()
    {
    }



    void btn_ok()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        netManager.Instance.Disconnect();
        Application.OpenURL("market://details?id=com.dorsaren.brickfree");
        Close();
    }

    void Close()
    {
        androidMng.Instance.Delete_ProcCancel();
        Application.Quit();
    }
}

/*
 * Generic popup. Show passes true to Util.Move_Panel and registers Close as the cancel handler.
 * Close undoes both and optionally sends a message to a target.
 */
using UnityEngine;

public class Popup_basic : MonoBehaviour {
	public GameObject TargetObject;
	public string TargetFunctionName;

	void Start () {
	
	}

	void Update () {
	
	}

	public void Show()
	{
		Util.Move_Panel (gameObject, true);
		androidMng.Instance.Insert_ProcCancel(gameObject, "Close");
	}

	public void Close()
	{
		Util.Move_Panel (gameObject, false);
		androidMng.Instance.Delete_ProcCancel(gameObject);
		// TargetObject is optional; without it, Close does no callback.
		if (TargetObject) {
			TargetObject.SendMessage(TargetFunctionName);
		}
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Close ();
	}
}

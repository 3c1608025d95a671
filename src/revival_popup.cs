/*
 * Shows a revival prompt with the selected hero's sprite. InSide slides it in and registers Exit
 * as the cancel action. OK and Exit slide it out, unregister, and send the configured method name
 * to target.
 */
using UnityEngine;

public class revival_popup : MonoBehaviour {

	public GameObject target;
	public string sendMethodName;
	public string sendMethodNameYes;
	public UISprite hero;

	// Use this for initialization
	void Start () {
		// Sprite names are 1-based; character index 0 uses "hero_1".
		hero.spriteName = "hero_"+(BaseGame.GetSelect_chr()+1);
		hero.MakePixelPerfect();
	}

	void Update () {

	}

	private void OK() {
		OutSide();
		// Closes and unregisters first, so the target's handler runs with the popup already gone.
		target.SendMessage(sendMethodNameYes);
	}

	private void Exit() {
		OutSide();
		target.SendMessage(sendMethodName);
	}


	public void InSide(){
		Util.Move_Panel(this.gameObject, true);
		
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Exit");
	}
	
	public void OutSide(){
		Util.Move_Panel(this.gameObject, false);
		
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
	}
}

/*
 * Panel for Google Play Games actions. Start shows the loading icon, starts sign-in, which hides
 * it again, and registers the panel so Escape sends it CloseGPGS. Each button plays the select
 * sound, asks androidMng for its action, then destroys the panel.
 */
using UnityEngine;

public class gpgsPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"),true);
		androidMng.Instance.GPGS_SignIn();
		// This registration is dropped if androidMng's Start has not yet created its lists.
		androidMng.Instance.Insert_ProcCancel (this.gameObject, "CloseGPGS");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		CloseGPGS();
	}

	void CloseGPGS()
	{
		DestroyObject(this.gameObject);		
	}

	void SignOut()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		androidMng.Instance.GPGS_SignOut();
		CloseGPGS();
	}

	void Leaderboard()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		androidMng.Instance.GPGS_Leaderboard();
		CloseGPGS();
	}

	void Achievement()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		androidMng.Instance.GPGS_Achievement();
		CloseGPGS();
	}
}

/*
 * Shows a loading panel, then hands control to the GameController. Set_NextStep records a step and
 * starts the spinner; Update waits until more than nextDelayTime seconds pass, then
 * Process_NextStep acts on the step and resets it to NULL.
 */
using UnityEngine;

public class menu_loading : MonoBehaviour
{
	private GameObject mGameController;

	public GameObject loading_img;

	private MENU_STATE nextstep;
	private float nextDelayTime = 1f;

	private float startTime;

	public tk2dSprite load_sprite;

	// Use this for initialization
	void Start ()
	{
		mGameController = GameObject.FindGameObjectWithTag ("GameController");

		BaseGame.menuloading = this.GetComponent<menu_loading> ();
	}

	// Update is called once per frame.
	void Update ()
	{
		if(nextstep == MENU_STATE.NULL) return;

		if(Time.time - startTime > nextDelayTime) {
			Process_NextStep();
		}
	}

	public void Init_Value() {
		nextstep = MENU_STATE.NULL;
	}
	
	public void Set_NextStep(MENU_STATE _step) {
		if ( loading_img == null ) {
			loading_img = GameObject.Find ("02_loading_bar");
			load_sprite = GameObject.Find ("01_loading_img").GetComponent<tk2dSprite> ();
		}

		// A step that is already pending wins, and later calls are ignored until Process_NextStep
		// clears it.
		if(nextstep != MENU_STATE.NULL) {
			return;
		}

		nextstep = _step;

		startTime = Time.time;

		// Time.time is scaled time, so with timeScale at 0 the delay checked in Update would never
		// elapse.
		Time.timeScale = 1;

		iTween.RotateAdd(loading_img, iTween.Hash("z", 360, "time", 1, "easeType", "linear", "looptype", "loop"));
		
		int nRand;
		// Range(0,100)%3*4 gives 0, 4 or 8, and Range(1,5) gives 1 to 4, so nRand is 1 to 12; for
		// example 47 and 3 give 8+3, which is "loading_11".
		nRand = UnityEngine.Random.Range(0, 100) % 3 * 4 + UnityEngine.Random.Range(1, 5);

		load_sprite.SetSprite("loading_"+nRand);

		Util.Move_Panel (this.gameObject.name, true);
	}

	private void Process_NextStep() {
		switch(nextstep) {
		case MENU_STATE.GAME:
			iTween.Stop(loading_img);
			mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_GAME, ChangeModeOption.SUB_MODE.NULL));
			break;
		}

		Init_Value ();
	}
}

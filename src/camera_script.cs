/*
 * Delays a menu panel change behind a camera fade. Set_NextStep stores the requested step, notes
 * the time and fades the camera. Update waits until more than 0.7 seconds have passed, then fades
 * back and moves the panels for that step. nextstep then returns to NULL, so a new request is
 * accepted.
 */
using UnityEngine;

public class camera_script : MonoBehaviour
{
	private MENU_STEP nextstep;
	private float startTime;
	private float nextDelayTime = 0.7f;

	void Start()
	{
	}

	void Init_Value()
	{
		nextstep = MENU_STEP.NULL;

	}

	/// <summary>
	/// Requests that arrive while a step is pending are ignored.
	/// </summary>
	public void Set_NextStep(MENU_STEP _step)
	{
		if (nextstep == MENU_STEP.NULL)
		{
			nextstep = _step;
			startTime = Time.time;
			fadein();
		}
	}

	void Update()
	{
		if (nextstep != MENU_STEP.NULL)
		{
			if ( (Time.time - startTime) > nextDelayTime)
			{
				fadeout();
				Process_NextStep();
			}

		}
	}

	void Process_NextStep()
	{
		switch (nextstep)
		{
			case MENU_STEP.TITLE_MODE:
				Util.Move_Panel("002_Mode_Panel", true);
				break;
			case MENU_STEP.TITLE_HELP:
				Util.Move_Panel("100_Help_Panel", true);
				break;
			case MENU_STEP.MODE_TITLE:
				Util.Move_Panel("002_Mode_Panel", false);
				break;
			case MENU_STEP.MODE_STAGE:
				Util.Move_Panel("003_Stage_Panel", true);
				break;
			case MENU_STEP.HELP_TITLE:
				Util.Move_Panel("100_Help_Panel", false);
				break;
			// Entering the game panel also switches the game state to SET_STAGE.
			case MENU_STEP.STAGE_GAME:
				Util.Move_Panel("200_Game_Panel", true);
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.SET_STAGE);
				break;
			case MENU_STEP.STAGE_MODE:
				Util.Move_Panel("003_Stage_Panel", false);
				break;
			case MENU_STEP.GAME_TITLE:
				Util.Move_Panel("200_Game_Panel", false);
				Util.Move_Panel("003_Stage_Panel", false);
				Util.Move_Panel("002_Mode_Panel", false);
				break;
		}
		Init_Value();
	}

	void fadein()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(0.6f,0.9f);
	}

	void fadeout()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(-0.6f,0.9f);
	}
}

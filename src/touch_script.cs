using UnityEngine;

/// <summary>
/// The player's finger on the board (object "BaseTouch"). While the game state is up to PLAY the
/// paddle follows the touch across the board, and letting go launches the balls that still rest on
/// the paddle. bar_ui_transform is the touch guide drawn under the paddle.
/// </summary>
public class touch_script : MonoBehaviour
{
	public static Transform bar_ui_transform;

	public Transform bar_ui;

	private bool m_bTouch = false;

	void Init_Touch()
	{
		bar_ui_transform = bar_ui;
		m_bTouch = false;
		Util_Game.Update_TouchBar();
	}

	void Update()
	{
		if ((int)BaseGame.game_state < 0 || (int)BaseGame.game_state > (int)GAME_STATE.PLAY || BaseGame.isPause) return;

		if (Input.GetMouseButton(0))
		{
			// 화면 가로 위치를 보드 가로 위치로
			float boardWidth = BaseGame.boardcontrol.transform.localScale.x;
			Vector3 pos = bar_script.obj_player.localPosition;
			pos.x = (Input.mousePosition.x / Screen.width - 0.5f) * boardWidth;
			bar_script.obj_player.localPosition = pos;
			Util_Game.Update_TouchBar();
			m_bTouch = true;
		}
		else if (m_bTouch)
		{
			m_bTouch = false;
			if (BaseGame.game_state != GAME_STATE.GAME) return;
			foreach (ball_script ball in BaseGame.boardcontrol.ballList)
			{
				if (ball.Get_ActiveLink()) ball.Start_Ball();
			}
		}
	}
}

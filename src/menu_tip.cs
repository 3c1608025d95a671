/*
 * Shows a random tip picture and slides in the panel tagged GAME_TIP_PANEL, never showing the same
 * picture twice in a row; hiding the panel returns to the main menu. Start registers this
 * component as BaseGame.tipscript.
 */
using UnityEngine;

public class menu_tip : MonoBehaviour {

	int save_index = 1;

	//===============================================================
	void Start () {
		BaseGame.tipscript = GetComponent<menu_tip>();
	}

	//===============================================================
	public void Show_Tip() {
		//-----------------------------------------------------------
		// Random index.
		//-----------------------------------------------------------
		int  index = Random.Range( 1, 5);
		// The integer Random.Range excludes its upper bound, so rolls are 1 to 4; a repeat moves
		// on by one and wraps 4 to 1, so a previous 4 and a roll of 4 give 1.
		if (save_index == index) {
			index++;
			if (index > 4) {
				index = 1;
			}
		}
		save_index = index;

		tk2dSprite img = GameObject.Find("01_Tip_img").GetComponent <tk2dSprite>();
		img.spriteId = img.GetSpriteIdByName("game over_shop_" + index);

		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_TIP_PANEL").name, true);
	}

	//---------------------------------------------------------------
	void Hide_Tip() {
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_TIP_PANEL").name,false);
		BaseGame.gamecontrol.Set_MainMenu();
	}
}

/*
 * A trigger line. When a block object leaves the object named line_speedstop, the board's tile
 * movement stops if the highest tile is below the line.
 */
using UnityEngine;

public class speed_line : MonoBehaviour {
	
	private int m_lowpos = 0;
	
	// Update is called once per frame
	void Update () {
		if(BaseGame.game_state != GAME_STATE.GAME || BaseGame.isPause) return;

		transform.position = new Vector3(Time.deltaTime * Mathf.Sign(Time.time), transform.position.y, transform.position.z);
	}
	
	void OnTriggerExit(Collider other){
		if(BaseGame.game_state != GAME_STATE.GAME || BaseGame.isPause) return;

		if(other.gameObject.tag == "block_obj"&& this.gameObject.name == "line_speedstop"){
			float tile_y = Util_Game.Check_HighPos_TilePos().y;
			float line_y = transform.position.y;
			// Compares the highest tile found by Util_Game, not the block that left the trigger.
			if(tile_y < line_y){
				BaseGame.boardcontrol.Set_TileMoveState(TILE_SPEED_STATE.STOP);
			}
		}		
	}
}

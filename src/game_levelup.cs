/*
 * Runs the level-up popup. Show_LevelUp slides the tagged panel in, fills the level and bonus
 * labels, plays a sound and grants the gift. It also registers Hide_LevelUp by name with
 * androidMng as the cancel action, which Hide_LevelUp removes again. Hiding stops the looping
 * mirror tweens before the panel moves out.
 */
using UnityEngine;

public class game_levelup : MonoBehaviour {

	private void Show_LevelUp(){
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_LEVELUP_PANEL").name, true);
		Init_SetLevelup();
		BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_LEVELUP);

		// 선물 레벨업 Gold(1) 1500, Ruby(1) 1
		SaveLoad.instance.Save_Gold(SaveLoad.instance.Load_Gold() + 1500);
		SaveLoad.instance.Save_Ruby(SaveLoad.instance.Load_Ruby() + 1);

		// Registered by method name, so renaming Hide_LevelUp breaks the cancel path.
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Hide_LevelUp");
	}

	private void CloseButtonClick(){
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Hide_LevelUp();
	}

	private void Hide_LevelUp(){
		Set_LevelEffect(false);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_LEVELUP_PANEL").name, false);
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
	}

	public void Init_SetLevelup(){
		Set_LevelEffect(true);
		
		tk2dTextMesh tmesh = GameObject.Find("01_levelup_value").GetComponent<tk2dTextMesh>();
		// Reads the level from storage, so the save must already hold the new level.
		tmesh.text = SaveLoad.instance.Get_Level()+"";
		tmesh.Commit();
		tmesh = GameObject.Find("06_levelup_giftvalue").GetComponent<tk2dTextMesh>();
		// Shows the bonus for the current level with a leading "+" and trailing "%".
		tmesh.text = "+"+Util.Get_LevelBonus(SaveLoad.instance.Get_Level())+"%";
		tmesh.Commit();
		
		// Refills paddles to BaseGame.paddle_Max on each level-up.
		SaveLoad.instance.Set_Paddle(BaseGame.paddle_Max, false);
	}

	private void Set_LevelEffect(bool _isView){
		GameObject mirroreffect = GameObject.Find("05_levelup_effect");
		if(_isView){
			// Rotates to z 180 over 2 s and scales to 0.7 over 0.6 s. Both tweens ping-pong until
			// iTween.Stop is called in Hide_LevelUp.
			iTween.RotateTo(mirroreffect, iTween.Hash("z", 180, "time", 2, "easeType", "linear", "looptype", "pingPong"));	
			mirroreffect.ScaleTo(new Vector3(0.7f, 0.7f, 1f), 0.6f, 0, EaseType.linear, LoopType.pingPong);
		}else{
			for(int i = 0; i < 2; i++){
				iTween.Stop(mirroreffect);
			}
		}
	}
	
	private void Set_Shared(){
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Util.Shared_picture();
	}
}

/*
 * Runs the wave-bonus banner. Show_WavePanel looks up the panel objects once and hooks the
 * animation event. It then plays the clip, sets the hero icon and wave sprite, adds score and gold
 * bonuses, and slides the panel in. The clip's "wave_end" event hides the banner. During a bonus
 * event and stage, that event also advances the board's bonus effect; from ANI3 it ends the bonus
 * stage, restores elapsedTime and shows the first ball.
 */
using UnityEngine;

public class wavebonus_script : MonoBehaviour {

	private tk2dAnimatedSprite m_panel_ani;
	private tk2dSprite m_bonus_sprite;
	private UISprite m_icon_sprite;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	// Wave Bonus panel 

	public void Init_Combopanel() {
		
		// Lookups run only while m_panel_ani is null; Destroy_Combopanel resets it so the next
		// call finds the objects again.
		if(m_panel_ani == null)
		{
			m_panel_ani = GameObject.Find("00_wave_panel").GetComponent<tk2dAnimatedSprite>();
			m_panel_ani.animationEventDelegate = Delegate_WavePanelAniEvent;
			m_bonus_sprite = GameObject.Find("01_wave_bonus_score").GetComponent<tk2dSprite>();
			m_icon_sprite = GameObject.Find("02_wave_bonus_icon").GetComponent<UISprite>();
		}
	}
	
	public void Destroy_Combopanel() {
		if(m_panel_ani != null)
		{
			m_panel_ani.animationEventDelegate = null;
			m_panel_ani = null;
		}
	}

	public void Show_WavePanel(){
		Init_Combopanel();
		Set_WavePanelAction(true);
	}
	
	public void Set_WavePanelAction(bool _isStart) {
		if(_isStart){
			m_panel_ani.Play("game_wave_panel");
			m_icon_sprite.spriteName = "hero_"+(BaseGame.GetSelect_chr()+1);
			m_icon_sprite.MakePixelPerfect();

			int _wavelv = BaseGame.GetPlaywavelevel();
			// Capped so sprite names stop at "wave_11".
			if(_wavelv > 11)
				_wavelv = 11;
			m_bonus_sprite.SetSprite("wave_"+_wavelv);

			// Wave 5 gives 40000, and character 7 with pet 7 adds 10% for 44000. Wave 1 gives 0.
			int _plusScore = (_wavelv - 1) * 10000;
			if(BaseGame.GetSelect_chr() == 7 && BaseGame.GetSelect_pet() == 7){
				_plusScore += _plusScore * 10 / 100;
			}
			BaseGame.gamecontrol.Set_PlusGameScore(_plusScore);
			// 보석 보너스 계산
			if(BaseGame.GetSelect_pet() == 1 && SaveLoad.instance.pet_level[1] > 0)
			{
				float spec = DataManager.instance.Get_PetStat(1, SaveLoad.instance.pet_level[1]);
				// The pet's stat is truncated to an int and added as flat score.
				BaseGame.gamecontrol.Set_PlusGameScore((int)spec);
			}

			// 동전 보너스 
			if(BaseGame.GetSelect_pet() == 2 && SaveLoad.instance.pet_level[2] > 0) 
			{
				float spec = DataManager.instance.Get_PetStat(2, SaveLoad.instance.pet_level[2]);
				BaseGame.gamecontrol.Set_PlusGameGold((int)spec);
			}

			Vector3[] newPos = new Vector3[2];
			newPos[0] = new Vector3(0, 600, 0);
			newPos[1] = new Vector3(0, 130, 0);
			// This object is placed at y 600 and the panel is tweened to y 130 over 0.7 s with
			// spring easing.
			transform.position = newPos[0];
			iTween.MoveTo(m_panel_ani.gameObject, iTween.Hash("position", newPos[1], "time", 0.7f, "easetype", iTween.EaseType.spring));
			ObjectTools.Show_ChildRenderer(this.gameObject, true);
			m_icon_sprite.enabled = true;
		}else{
			m_panel_ani.Stop();
			iTween.Stop(m_panel_ani.gameObject);
			ObjectTools.Show_ChildRenderer(this.gameObject, false);
			m_icon_sprite.enabled = false;

			// Effect changes apply only when both the bonus event and bonus stage flags are set.
			if(BaseGame.boardcontrol.bisBonusEvent && BaseGame.boardcontrol.bisBonusStage){
				if(BaseGame.boardcontrol.m_effecttype == BONUS_EFFECT.BOMB) {
					BaseGame.boardcontrol.Effect_Change_State(BONUS_EFFECT.ANI1);
				}
				if(BaseGame.boardcontrol.m_effecttype == BONUS_EFFECT.ANI3) {
					BaseGame.boardcontrol.Effect_Change_State(BONUS_EFFECT.ANI4);
					BaseGame.boardcontrol.Clear_BonusItem();
					BaseGame.boardcontrol.bisBonusEvent = false;
					BaseGame.boardcontrol.bisBonusStage = false;
					
					// Restores the elapsed time from the value saved in Old_Hp.
					BaseGame.gamecontrol.elapsedTime = BaseGame.boardcontrol.Old_Hp;

					BaseGame.boardcontrol.ballList[0].renderer.enabled = true;
				}

			}
		}
	}

	private void Delegate_WavePanelAniEvent(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
		// Only the "wave_end" event is handled; other frame events are ignored.
		switch(frame.eventInfo){
			case "wave_end":
			Set_WavePanelAction(false);
			break;
		}
	}
}

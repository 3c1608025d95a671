/*
 * Runs one play session of a block-breaking game by moving BaseGame.game_state through a state
 * machine: SET_STAGE, VIEW_STAGEINFO, READY, GAME, and then GAMEEND, CONTINUE or GAMERESULT. It
 * also keeps the HP, score, gold, combo and low-HP warning displays current. HP is time-based:
 * elapsedTime counts HP used against max_limit, and Update_Time advances it every frame in GAME.
 * When elapsedTime reaches max_limit, Update_Time triggers a revival or game over. Every revival
 * route (pet star, stored or bought 1UP, extra cat lives, Check_MyLife's paid revive) rolls
 * elapsedTime back and enters CONTINUE. Local_Start must run before any warning code, because it
 * caches the warning sprites and the count text that Update_Time and Update reach through.
 */
using System;
using UnityEngine;

/// <summary>
/// In this class it only sets the starting value of BAR_TYPE.
/// </summary>
public enum STAGE_STEP
{
    STAGE_START,
    STAGE_CLEAR,
    BOARD_START,
    BOARD_CLEAR
}


public class GameControl : MonoBehaviour {
	/// <summary>
	/// Combo state: comboTime counts FixedUpdate ticks since the last block hit, and comboMax is
	/// the tick limit before the combo resets. comboViewCount holds the remaining display ticks for
	/// each popup slot, and comboViewIndex is the next slot to use.
	/// </summary>
	bool iscombo = false;
	int comboCount = 0, comboTime = 0, comboMax;
	int[] comboViewCount;
	int comboViewIndex, comboViewMaxIndex;
	Color comboColor;
	tk2dTextMesh[] combo_textmesh;
	tk2dTextMesh gold_textmesh;
	tk2dTextMesh score_textmesh;
	UISlider hp_slider;

    STAGE_STEP BAR_TYPE = STAGE_STEP.STAGE_START;

	/// <summary>
	/// Total HP for the run. Remaining HP is max_limit - elapsedTime, so revival code restores HP
	/// by lowering elapsedTime.
	/// </summary>
	int max_limit;
	public float elapsedTime;
	
	/// <summary>
	/// State for the red warning background pulse: fadeDir (+1 or -1) sets the direction alpha
	/// moves, and fade_Change flips it each time wait_time passes one second.
	/// </summary>
	float alpha;
	float wait_time;
	float fadeSpeed = 0.97f;
	int fadeDir = -1;
	bool fade_flag = false;
	float warningPos = -424f;
	float warningCheckPos = -424f;
	
	int game_life, game_maxlift, game_outlineIndex, game_backgoundIndex;

	/// <summary>
	/// A state change that waits a set number of FixedUpdate ticks (see Set_ProcessCount).
	/// </summary>
	bool isStrartCount;
	int game_count, game_next_count;
	/// <summary>
	/// nPrev_HP is the shown elapsedTime while an HP refill animates, and bisChangeHP is true until
	/// it catches up.
	/// </summary>
	float nPrev_HP;
	bool bisChangeHP;
	
	public bool usePetStar = false;
	public bool useRevival = false;
	public bool useMagnet = false;
	public float playTime = 0;

    /// <summary>
    /// Counts rendered frames while Time.timeScale is 0, because Time.deltaTime is then 0 and
    /// cannot time the countdown.
    /// </summary>
    int continueCountTimer = 0;

    /// <summary>
    /// Whole seconds left, shown as a popping number during the last 10 seconds of HP.
    /// </summary>
    int warningCount = 0;
    tk2dTextMesh mWarningCount;
    float mWarningCountTime;
    Vector3 mWarningCountScale;


    int m_chr;

	bool isfontani;
	int fontani_step;
	float fontani_color;
	GameObject obj_fontready;
	GameObject obj_fontgo;
	tk2dAnimatedSprite ani_fontready;

	tk2dSprite warning_bg_sprite;
	tk2dSprite warning_eff_sprite;
	tk2dSprite warning_txt_sprite;
	GameObject obj_warning;
	tk2dAnimatedSprite ani_warning;
	bool isWarningAni;

	Color fontAniColor = new Color();
	public Color ToColor = new Color(255f, 255f, 255f, 0f);
	public float Duration = 0.25f;
	
	/// <summary>
	/// Points the pause menu buttons at this object so their messages reach this class, and caches
	/// the selected character for the character checks below.
	/// </summary>
	public void Init() {
		playTime = 0;
		GameObject.Find("03_pause_exit").GetComponent<tk2dButton>().targetObject = this.gameObject;
		GameObject.Find("01_pause_resume").GetComponent<tk2dButton>().targetObject = this.gameObject;
		
		m_chr = BaseGame.GetSelect_chr();
	}
	
	/// <summary>
	/// Popup "yes" handler, registered in GAMEEND. A pending onBuyItem callback means a purchase is
	/// already in progress, so a second tap is ignored. On a successful Use_Ruby(7) it sends a buy
	/// request and continues in onBuyUse1UP; otherwise it swaps the revival popup for the
	/// not-enough-ruby popup.
	/// </summary>
	void Set_1UP_Yes() {
		if (netManager.Instance.onBuyItem != null) return;
		if(SaveLoad.instance.Use_Ruby(7)) {
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
			Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
			netManager.Instance.onBuyItem = onBuyUse1UP;
			netManager.Instance.Send_BuyItem(7008);
			return;
		}
		revival_popup _popup=GameObject.Find("16_1up_popup_panel").GetComponent<revival_popup>();
		_popup.OutSide();
		notenough_ruby _popupempty = GameObject.Find("18_popup_empty").GetComponent<notenough_ruby>();
		_popupempty.InSide();
	}
	
	/// <summary>
	/// Second step of the bought 1UP: once the purchase reply arrives, it saves data and hands off
	/// to onSaveData.
	/// </summary>
	void onBuyUse1UP( byte[] buff  )
	{
		netManager.Instance.onBuyItem = null;
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data();
	}
	
	/// <summary>
	/// Last step of the bought 1UP. It restores half the HP: with a total play time of 100,
	/// elapsedTime becomes 50. Pet 16 takes its stat off elapsedTime, which restores even more HP.
	/// </summary>
	void onSaveData( byte[] buff  )
	{
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		netManager.Instance.Disconnect();
		useRevival = true;
		elapsedTime = BaseGame.GetPlayTime();
		elapsedTime = elapsedTime * 0.5f;
		if( BaseGame.GetSelect_pet() == 16) { // 팝콘
			float value=DataManager.instance.Get_PetStat(16, SaveLoad.instance.pet_level[16]);
			elapsedTime -= value;
		}
		// Enters CONTINUE to revive the bar and board, then sets Time.timeScale to 0, so Update's
		// 3-2-1 countdown runs before ContinueGame unfreezes play.
		Change_GameState(GAME_STATE.CONTINUE);
		Util.Move_Panel(GameObject.Find ("16_1up_popup_panel").name, false);
		BaseGame.timeScale = Time.timeScale;
		BaseGame.timeScale = 1;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Popup "no" handler: starts the death animation and game-over music without changing
	/// game_state here.
	/// </summary>
	void Set_1UP_No() {
		BaseGame.barscript.Set_Dieani(true);
		BaseGame.sound.Play_Music(CM_SOUND.MUSIC_GAMEOVER, false);
	}
	
	/// <summary>
	/// Registers itself as BaseGame.gamecontrol and parks the state at NULL. With alpha 0, one
	/// fade_Change call flips fade_flag to true and fadeDir to +1, so the first warning pulse fades
	/// in.
	/// </summary>
	public void Local_Start() {
		BaseGame.gamecontrol = this.GetComponent<GameControl>();
		Change_GameState(GAME_STATE.NULL);
		alpha = 0;
		fade_Change();
		warning_bg_sprite = GameObject.Find("00_warning_back").GetComponent<tk2dSprite>();
		warning_eff_sprite = GameObject.Find("warning_effect").GetComponent<tk2dSprite>();
		warning_txt_sprite = GameObject.Find("02_warning_effect1").GetComponent<tk2dSprite>();
        mWarningCount = GameObject.Find("03_warning_Count").GetComponent<tk2dTextMesh>();
        mWarningCountScale = mWarningCount.transform.localScale;
        mWarningCount.renderer.enabled = false;
        mWarningCount.text = "";
        mWarningCount.Commit();
		warning_bg_sprite.gameObject.SetActive(false);
		warning_eff_sprite.gameObject.SetActive(false);
		warning_txt_sprite.gameObject.SetActive(false);
		
        // Overrides the field's starting value: the warning text shows only while the bouncing
        // sprite's y is at or above -504.
        warningCheckPos = -504;
        GameObject.Find("01_gune_animation").transform.localPosition = new Vector3(-480, -480 - 80, -105);
	}
	
	/// <summary>
	/// Colours the HP bar parts each frame. Above 20 % HP they stay white; at 20 % or below they
	/// blink in half-second phases.
	/// </summary>
	void Update_Warning() {
		float _curTime=Time.time;
		int _whole;
		Color _color;
		
		UISlider _slider = GameObject.Find("05_hp_progress").GetComponent<UISlider>();
		if( _slider.sliderValue > 0.2f ) {
			_color=Color.white;
			GameObject.Find("05_chr_life_level").GetComponent<tk2dSprite>().color=_color;
			GameObject.Find("hp_background").GetComponent<tk2dSprite>().color=_color;
			GameObject.Find("hp_foreground").GetComponent<tk2dSprite>().color=_color;
			return;
		}
		// Doubles Time.time and splits it into whole and fractional parts. For example, time 1.3
		// gives 2.6: an even whole part (2) and fraction 0.6, giving colour (1, 0.4, 0.4). Even
		// phases fade white toward red, and odd phases start at red and fade back to white.
		_curTime*=2;
		_whole=(int)_curTime;
		_curTime-=_whole;
		if( (_whole%2)==0) {
			_color=Color.white;
			_color.g-=_curTime;
			_color.b-=_curTime;
		}else {
			_color= Color.black;
			_color.r=1;
			_color.g+=_curTime;
			_color.b+=_curTime;
		}
		GameObject.Find("05_chr_life_level").GetComponent<tk2dSprite>().color=_color;
		GameObject.Find("hp_background").GetComponent<tk2dSprite>().color=_color;
		GameObject.Find("hp_foreground").GetComponent<tk2dSprite>().color=_color;
	}
	
	void Update() {
		// Time.timeScale 0 without the pause flag is the frozen state left by a bought 1UP, or by
		// Set_Continue/ReTryGame leaving a pause. Frames 1, 30, 60 and 90 show 3, 2, 1 and 0, and
		// frame 90 resumes play.
		if( Time.timeScale==0 && !BaseGame.isPause) {
			continueCountTimer++;
			if( continueCountTimer==1) {
				BaseGame.barscript.count(3);
			}else if( continueCountTimer==30 ) {
				BaseGame.barscript.count(2);
			}else if( continueCountTimer==60) {
				BaseGame.barscript.count(1);
			}else if( continueCountTimer==90 ) {
				BaseGame.barscript.count(0);
				continueCountTimer=0;
				ContinueGame();
			}
		}
	
		if( BaseGame.game_state == GAME_STATE.GAME ) {
			playTime+=Time.deltaTime;
		}
		
		Update_FontAni();
		// Drain and warning logic runs only in GAME and after the GAME state handler has set the
		// play-time flag; Init_GameHP clears it, so HP stays still until play starts.
		if( BaseGame.game_state == GAME_STATE.GAME && BaseGame.GetISplay_time()) {
			Update_Time();
			Update_Warning();
		}
		
		// The warning text is shown only while the bouncing warning sprite is at or above
		// warningCheckPos. The background alpha turns around each time wait_time passes 1 second,
		// and the warning sound plays on each turn.
		if( isWarningAni) {
			if( obj_warning.transform.localPosition.y>=warningCheckPos) {
				warning_txt_sprite.gameObject.SetActive(true);
				warning_txt_sprite.gameObject.transform.localPosition=new Vector3(obj_warning.transform.localPosition.x, obj_warning.transform.localPosition.y+50,0);
			}else {
				warning_txt_sprite.gameObject.SetActive(false);
			}
		
			wait_time+=Time.deltaTime;
			// fadeSpeed 0.97 per second moves alpha almost all the way between 0 and 1 during each
			// one-second leg; the Clamp01 below keeps it in range.
			alpha+=fadeDir*fadeSpeed*Time.smoothDeltaTime;
			if( wait_time>1) {
				BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_WARNING);
				fade_Change();
			}
			alpha=Mathf.Clamp01(alpha);
			warning_bg_sprite.color=new Color(1,1,1, alpha);
			warning_eff_sprite.color=new Color(1,1,1, alpha);
		}
        // Runs in every state so a popped count number always finishes its animation; it turns
        // itself off by setting mWarningCountTime to -1.
        UpdateWarningCount();
	}

	/// <summary>
	/// Unity skips FixedUpdate while Time.timeScale is 0, so deferred state changes, combo timers
	/// and HP refill steps all stop during pause and the revive countdown.
	/// </summary>
	void FixedUpdate() {
		Update_ProcessCount();
		Update_Combo();
		
		if( bisChangeHP) {
			Update_HP();
		}
	}
	
	/// <summary>
	/// Resets per-run values. Random.Range(1, 101) returns 1 to 100, so the map level is (0..3)*5 +
	/// (0..4), giving 0 to 19; for example, rolls 7 and 13 give 3*5 + 3 = 18. The cat (m_chr 4)
	/// gets extra lives from its main skill.
	/// </summary>
	public void Set_Init(bool _isretry) {
		BaseGame.SetPlaywavelevel(1);
		BaseGame.SetLoadmaplevel(UnityEngine.Random.Range(1, 101)%4*5+UnityEngine.Random.Range(1, 101)%5);
		game_life=1;
		if( m_chr==4 ) { // 냥냥
			int j=DataManager.instance.get_MainSkill(4, SaveLoad.instance.chr_level[m_chr]);
			game_life+=j;
		}
		BaseGame.SetPlayBlockBreak(0);
		usePetStar = false;
		useRevival = false;
		set_combo(false, Vector3.zero);
		Init_GameWave();
		Init_GameScore();
		Init_GameHP();
		Init_GameGold();
		
		Update_GuneItemCount();
	}


	
	/// <summary>
	/// Sets regame_state to the old state before switching. Some cases call this method again
	/// (SET_STAGE to VIEW_STAGEINFO, READY and CONTINUE to GAME), so afterwards regame_state holds
	/// the middle state; after READY, regame_state is READY and game_state is GAME.
	/// </summary>
	public void Change_GameState(GAME_STATE _game_state) {
		BaseGame.regame_state=BaseGame.game_state;
		BaseGame.game_state=_game_state;
		
		switch(_game_state ) {
		case GAME_STATE.RETRY :
			break;
		case GAME_STATE.NULL :
			break;
		// A full stage reset. helper_number 1 to 4 creates the matching pet and clears the number;
		// any other value creates no pet and leaves helper_number unchanged.
		case GAME_STATE.SET_STAGE :
			Set_Init(false);
			Util_Game.Update_LoadLevel(true, BaseGame.GetPlaywavelevel());
			BaseGame.barscript.Init_Bar();
			BaseGame.boardcontrol.Init_BoardValue();
			BaseGame.effectsprite.Set_Effect(false, Vector3.zero, EFFECT_BLOCK.NORMAL);
			if( BaseGame.helper_number==1) {
				BaseGame.helper_number=0;
				BaseGame.petscript.Set_PetCreate(PET_KIND.CHICK);
			}else if( BaseGame.helper_number==2 ) {
				BaseGame.helper_number=0;
				BaseGame.petscript.Set_PetCreate(PET_KIND.MOLE);
			}else if( BaseGame.helper_number==3 ) {
				BaseGame.helper_number=0;
				BaseGame.petscript.Set_PetCreate(PET_KIND.RABBIT);
			}else if( BaseGame.helper_number==4 ) {
				BaseGame.helper_number=0;
				BaseGame.petscript.Set_PetCreate(PET_KIND.BIRD);
			}else {
				BaseGame.petscript.Set_PetCreate(PET_KIND.NULL);
			}
			Hide_ComboTextmesh();
			
			View_PauseButton(false);
			View_ItemButton(false);
			GameObject.Find("BaseTouch").SendMessage("Init_Touch");

            // On the first help, the flow stops at SET_STAGE after opening the help panel; only
            // the else branch moves on to VIEW_STAGEINFO.
            if (SaveLoad.instance.firsthelp == 1)
            {
                GameObject _panel = GameObject.FindGameObjectWithTag("HELP_PANEL");
                if (_panel != null)
                {
                    _panel.SendMessage("Show_HowtoHelp");
                }
                SaveLoad.instance.firsthelp = 2;
            }
            else
            {
                Change_GameState(GAME_STATE.VIEW_STAGEINFO);
            }

            break;
		case GAME_STATE.VIEW_STAGEINFO :
			GameObject.Find("00_mover_ready").SendMessage("Init_Bar");
			// Invoke uses scaled time, so the "ready" animation starts two game seconds after the
			// stage info bar.
			Invoke("Start_Fontani", 2f);
			break;
		// Reached from step 4 of the font animation. The game music starts only if it isn't
		// already playing, so a running track is not restarted.
		case GAME_STATE.READY :
			BaseGame.barscript.Init_Bar();
			BaseGame.boardcontrol.Init_BoardValue();
			Change_GameState(GAME_STATE.GAME);
			
			if( !BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.MUSIC_GAME) ) {
				BaseGame.sound.Play_Music(CM_SOUND.MUSIC_GAME, true);
			}
			
			break;
		// Shared by every revival route; callers must set elapsedTime first, because this case
		// only clears the warning and revives the bar and board.
		case GAME_STATE.CONTINUE :
			Set_WarningAni(false);
			isWarningAni=false;
			BaseGame.barscript.Revive_Bar();
			BaseGame.boardcontrol.Reset_BoardValue();
			if( !BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.MUSIC_GAME)) {
				BaseGame.sound.Play_Music(CM_SOUND.MUSIC_GAME, true);
			}
			Change_GameState(GAME_STATE.GAME);
			break;
		case GAME_STATE.USE_REVIVAL_ITEM :
			
			break;
		case GAME_STATE.GAME :
			View_PauseButton(true);
			View_ItemButton(true);
			// Turning on the play-time flag is what lets Update call Update_Time.
			BaseGame.SetISplay_time(true);
			break;
		// Revival order on death: the pet-16 star once per run (usePetStar), then one 1UP per run
		// (useRevival), taken from stock or offered for purchase; otherwise the death animation.
		// The star path continues in Star_Effect_In when the tween ends.
		case GAME_STATE.GAMEEND :
			Set_WarningAni(false);
			isWarningAni=false;
			View_PauseButton(false);
			BaseGame.useShild = false;
			if( BaseGame.GetSelect_pet()==16 && !usePetStar) {
				tk2dSprite _mover_pet=GameObject.Find("mover_pet").GetComponent<tk2dSprite>();
				iTween.ScaleTo(_mover_pet.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.75f, "easetype", "spring", "loopType", "none",
                    "oncomplete", "Star_Effect_In", "oncompletetarget", this.gameObject
                ));
			}else if( !useRevival ) {
				// A stored 1UP is taken from stock and saved before the effect plays;
				// Ani1up_CompleteDelegate does the revival when the clip ends.
				if( SaveLoad.instance.shopitem_buy[6]>0) {
					SaveLoad.instance.shopitem_buy[6]--;
					SaveLoad.instance.Save_Data();
					tk2dAnimatedSprite _1up_effect=GameObject.Find("1up_effect").GetComponent<tk2dAnimatedSprite>();
					_1up_effect.renderer.enabled=true;
					_1up_effect.Play ("effect_1up");
					_1up_effect.animationCompleteDelegate = Ani1up_CompleteDelegate;
				}else {
					// Clears any pending purchase callback so Set_1UP_Yes's guard lets a new
					// purchase start.
					netManager.Instance.onBuyItem = null;
					revival_popup _popup=GameObject.Find("16_1up_popup_panel").GetComponent<revival_popup>();
					_popup.InSide();
					_popup.target = this.gameObject;
					_popup.sendMethodName="Set_1UP_No";
					_popup.sendMethodNameYes = "Set_1UP_Yes";
				}
			}else {
				BaseGame.barscript.Set_Dieani(true);
				BaseGame.sound.Play_Music(CM_SOUND.MUSIC_GAMEOVER, false);
			}
			break;
		case GAME_STATE.GAMERESULT :
			Set_WarningAni(false);
			isWarningAni=false;
			BaseGame.combopanelscript.Hide_Animal(false);
			BaseGame.sound.Play_Music(CM_SOUND.SOUND_RESULT, false);
			BaseGame.petscript.Set_Active(false);
			
			GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").SendMessage("Show_Result");
			GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Show_Top");
			
			// Clears the gune count only when it isn't already zero.
			if( BaseGame.Getgune_count()!=0) BaseGame.Setgune_count(0);
			break;
		}
	}
	
	/// <summary>
	/// Reads pet 16's stat as a percentage of HP to keep. With total play time 100 and stat 30,
	/// elapsedTime becomes 70, and the slider (1 - elapsedTime/total) shows 0.3.
	/// </summary>
	void Star_Effect_In() {
		elapsedTime = BaseGame.GetPlayTime();
		float _per = DataManager.instance.Get_PetStat(16, SaveLoad.instance.pet_level[16])/100;
		elapsedTime = (elapsedTime * (1-_per));
		usePetStar = true;
		Change_GameState(GAME_STATE.CONTINUE);
	}
	
	/// <summary>
	/// The stored-1UP revive: like the bought one, it sets elapsedTime to half the total play time
	/// and then hides the effect sprite.
	/// </summary>
	void Ani1up_CompleteDelegate (tk2dAnimatedSprite sprite, int clipId)
	{
		useRevival = true;
		elapsedTime = BaseGame.GetPlayTime();
		elapsedTime = elapsedTime * 0.5f;
		Change_GameState(GAME_STATE.CONTINUE);
		sprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Toggles only the renderer; the button object itself stays active.
	/// </summary>
	void View_PauseButton(bool _isView) {
		GameObject _pausebtn=GameObject.Find("04_pause_button");
		if( _isView) {
			_pausebtn.renderer.enabled=true;
		}else {
			_pausebtn.renderer.enabled=false;
		}
	}
	
	public void View_ItemButton(bool _isView) {
		GameObject _btnShowTime = GameObject.Find ("17_BtnShowTime");
		if (_isView) {
			// The show-time button appears only if no show-time item has been used this run and at
			// least one is in stock.
			if (BaseGame.iUseShowTimeItemCount <= 0 && SaveLoad.instance.shopitem_buy [5] > 0) {
				_btnShowTime.renderer.enabled = true;

				tk2dTextMesh _text = GameObject.Find ("ShowTimeNum").GetComponent<tk2dTextMesh> ();
				GameObject.Find ("17_BtnShowTime").GetComponent<tk2dButton> ().targetObject = this.gameObject;
				_text.text = "" + SaveLoad.instance.shopitem_buy [5];
				_text.renderer.enabled = true;
				_text.Commit ();
			}
		} else {
			_btnShowTime.renderer.enabled = false;
			
			tk2dTextMesh _text = GameObject.Find ("ShowTimeNum").GetComponent<tk2dTextMesh> ();
			_text.renderer.enabled = false;
			_btnShowTime.GetComponent<showtimebtn_script>().Show(_isView);
		}
	}
	
	
	void View_StageInfo() {
		Change_GameState(GAME_STATE.READY);
	}
	
	public void View_StageClear() {
		Change_GameState(GAME_STATE.SET_STAGE);
	}
	
	/// <summary>
	/// From pause it closes the pause panel and clears the balls; otherwise it closes the result
	/// panel. Time.timeScale is left as it is, so after a paused retry it is still 0 and Update's
	/// countdown resumes time.
	/// </summary>
	public void ReTryGame() {
		if( BaseGame.isPause ) {
			Set_Continue();
			BaseGame.boardcontrol.Set_BallAllRemove();
		}else {
			Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").name, false);
		}
		
		BaseGame.sound.Stop_Music();
		BaseGame.petscript.Set_Active(false);
		Change_GameState(GAME_STATE.SET_STAGE);
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
	}
	
	/// <summary>
	/// Sets Time.timeScale to 1 directly, then goes to GAMERESULT, so quitting from pause shows the
	/// results screen.
	/// </summary>
	public void Set_MainMenu() {
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		BaseGame.isPause=false;
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_PAUSE_PANEL").name, false);
		if( BaseGame.timeScale>0) {
			Time.timeScale = BaseGame.timeScale;
		}
		Time.timeScale = 1;
		
		BaseGame.sound.Stop_Music();
		BaseGame.sound.Play_SoundOn();
		Change_GameState(GAME_STATE.GAMERESULT);
		BaseGame.boardcontrol.Set_BallAllRemove();
	}
	
	/// <summary>
	/// Sets isPause to false without touching Time.timeScale; Update then sees timeScale 0 with no
	/// pause and runs the 3-2-1 countdown, which ends in ContinueGame.
	/// </summary>
	public void Set_Continue() {
		BaseGame.isPause=false;
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_PAUSE_PANEL").name, false);
	}
	
	/// <summary>
	/// End of the countdown: time runs at scale 1 again and sound comes back only if the sound
	/// option is on.
	/// </summary>
	void ContinueGame() {
		if( BaseGame.timeScale>0) {
			Time.timeScale = BaseGame.timeScale;
		}
		Time.timeScale = 1;
		if( SaveLoad.instance.option_sound==1)
			BaseGame.sound.Play_SoundOn();
	}
	
	/// <summary>
	/// Works only in GAME and when not already paused; it freezes time and mutes sound if the sound
	/// option is on.
	/// </summary>
	public void Set_Pause() {
		if( BaseGame.isPause) return;
		if( BaseGame.game_state==GAME_STATE.GAME ) {
			BaseGame.isPause=true;
			Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_PAUSE_PANEL").name, true);
			
			BaseGame.timeScale = Time.timeScale;
			BaseGame.timeScale = 1;
			
			Time.timeScale = 0;
			if( SaveLoad.instance.option_sound==1)
				BaseGame.sound.Play_SoundOff();
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		}
	}
	
	/// <summary>
	/// Does nothing during a bonus, while tiles move, while the cooldown bar is showing, or with no
	/// item left. Otherwise it uses one stored item and starts the bonus.
	/// </summary>
	public void Btn_ShowTime() {
		if (BaseGame.boardcontrol.bisBonusEvent || BaseGame.boardcontrol.isBonusEffect) {
			return;
		}
		if(BaseGame.boardcontrol.tile_movestate != TILE_SPEED_STATE.STOP) {
			return;
		}

		GameObject _btnShowTime = GameObject.Find ("17_BtnShowTime");
		
		
		// The active progress bar is the cooldown that showtimeProgressStart starts below.
		if(_btnShowTime.GetComponent<showtimebtn_script>().progressbar.activeSelf){
			return;
		}
		
		
		// The stock is lowered in memory only; this method does not call Save_Data.
		int _count=SaveLoad.instance.shopitem_buy[5];
		if( _count<=0 ) return;
		_count--;
		SaveLoad.instance.shopitem_buy[5]=_count;
		tk2dTextMesh _text=GameObject.Find ("ShowTimeNum").GetComponent<tk2dTextMesh>();
		
		_text.text="" + _count;
		_text.Commit();
		
		BaseGame.boardcontrol.bisBonusEvent=true;
		BaseGame.boardcontrol.m_effecttype = BONUS_EFFECT.START;
		BaseGame.boardcontrol.Set_BonusItem_Effect();
		BaseGame.boardcontrol.isBonusEffect = true;
		// View_ItemButton reads this count and keeps the button hidden after the first use in a
		// run.
		BaseGame.iUseShowTimeItemCount++;
		BaseGame.boardcontrol.RemoveAllGameItemExceptOne(null);
		
		// Using the last item hides the button and its number; otherwise the cooldown bar starts.
		if(_count == 0){
			_btnShowTime.renderer.enabled = false;
			_text.renderer.enabled = false;
		}else{
			_btnShowTime.GetComponent<showtimebtn_script>().showtimeProgressStart();
		}
	}
	
	/// <summary>
	/// Schedules a state change for later. Update_Process_Count fires once game_count goes above
	/// _count, so a _count of 50 changes state on the 51st FixedUpdate tick.
	/// </summary>
	void Set_ProcessCount(GAME_STATE _state, int _count) {
		game_count=0;
		BaseGame.game_next_state = _state;
		game_next_count = _count;
		isStrartCount = true;
	}
	
	void Game_counting() {
		game_count++;
		
		// Wraps the tick counter back to 0 after 100000 ticks.
		if( game_count>100000) {
			game_count=0;
		}
	}
	
	void Update_ProcessCount() {
		if( isStrartCount) {
			Game_counting();
			if( game_count>game_next_count) {
				isStrartCount=false;
				
				Change_GameState(BaseGame.game_next_state);
			}
		}
	}
	
	/// <summary>
	/// Decides what happens when a ball is lost. The revive cost is the ball-out HP minus subskill
	/// bonuses, minus 50 for character 0 with pet 3. With total 100, elapsedTime 40 and cost 30,
	/// 100 - 40 - 30 = 30 &gt; 0, so elapsedTime becomes 70 and play continues.
	/// </summary>
	public void Check_MyLife() {
		float _plusValue=0;
		if( SaveLoad.instance.chr_skill2_level>1 ) { 
			_plusValue+=DataManager.instance.get_SubSkill2_value(SaveLoad.instance.chr_skill2_level-1); 
			if( m_chr==6) { // 토끼
				_plusValue+=DataManager.instance.get_SubSkill4_value(6, SaveLoad.instance.chr_skill4_level[6]);
			}
		}
		if( BaseGame.GetSelect_chr()==0 && BaseGame.GetSelect_pet()==3 ) {
			_plusValue+=50;
		}
		float _revivalTime=DataManager.instance.Get_BallOutHp()-_plusValue;
		
		if( BaseGame.GetPlayTime() - elapsedTime - _revivalTime>0 ) {
			elapsedTime = elapsedTime + _revivalTime;
			Change_GameState(GAME_STATE.CONTINUE);
		}else if( game_life>1) {
			game_life--;
			if( m_chr==4 ) {
				int index=SaveLoad.instance.chr_skill4_level[4];
				float hpValue=DataManager.instance.get_CatAddLife(index)+DataManager.instance.Get_RevivalCatHP(game_life);
				if( BaseGame.GetSelect_pet()==4) { // 햄스터
					hpValue+=5;
				}
				elapsedTime = BaseGame.GetPlayTime();
				elapsedTime = elapsedTime * (1-hpValue/max_limit);
				BaseGame.barscript.SetRevival(game_life-1);
				
				Change_GameState(GAME_STATE.CONTINUE);
			}
		}else {
			UISlider _slider = GameObject.Find("05_hp_progress").GetComponent<UISlider>();
			_slider.sliderValue = 0;
			if( BaseGame.game_state != GAME_STATE.GAMEEND)
				Change_GameState(GAME_STATE.GAMEEND);
		}
	}

	
	/// <summary>
	/// Finds the ready sprite the first time only. A zero-time move puts it at (0, 800) so step 0
	/// can drop it into view.
	/// </summary>
	void Start_Fontani() {
		if( obj_fontready==null) {
			obj_fontready=GameObject.FindGameObjectWithTag("GAME_START_ANI_READY");
			ani_fontready = obj_fontready.GetComponent<tk2dAnimatedSprite>();
		}
		
		isfontani = true;
		fontani_step = 0;
		fontani_color = 1;
		ani_fontready.animationCompleteDelegate = FontAni_CompleteDelegate;
		iTweenExtensions.MoveTo(obj_fontready, new Vector2(0, 800), 0, 0, EaseType.linear);
		
		Next_FontAni(fontani_step);
	}
	
	/// <summary>
	/// The switch reads the fontani_step field; every caller here passes that same value. Steps 0
	/// to 2 move on through the tween's oncomplete or the clip's completion delegate. Step 3 has no
	/// case, because Update_FontAni fades it out. Step 4 ends the animation and enters READY.
	/// </summary>
	void Next_FontAni(int _index) {
		switch(fontani_step) {
		case 0 :
			iTween.MoveTo(obj_fontready, iTween.Hash("position", new Vector3(0,100, -60), "time", 0.5f,
            	"oncomplete", "Complete_FontAni", "oncompletetarget", this.gameObject
        	));
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_READY);
			break;
		case 1 :
			ani_fontready.Play("readygo");
			ani_fontready.animationCompleteDelegate = FontAni_CompleteDelegate;
			break;
		case 2 :
			ani_fontready.Play ("readygo2");
			ani_fontready.animationCompleteDelegate = FontAni_CompleteDelegate;
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_START);
			break;
		case 4 :
			isfontani = false;
			
			Change_GameState(GAME_STATE.READY);
			break;
		}
	}
	
	/// <summary>
	/// During step 3, alpha drops by 0.04 per frame from 1, so it takes about 25 frames to reach 0
	/// and move on to step 4.
	/// </summary>
	void Update_FontAni() {
		if( isfontani ) {
			if( fontani_step==3 ) {
		
				fontani_color-=0.04f;
				if( fontani_color<0 ) {
					fontani_color=0;
					Complete_FontAni();
				}
				fontAniColor.r=1;
				fontAniColor.g=1;
				fontAniColor.b=1;
				fontAniColor.a=fontani_color;
				ani_fontready.color=fontAniColor;
			}
		}
	}
	
	void Complete_FontAni() {
		fontani_step++;
		Next_FontAni(fontani_step);
	}
	
	void FontAni_CompleteDelegate (tk2dAnimatedSprite sprite, int clipId)
	{
		Complete_FontAni();
	}
	
	public void Update_GuneItemCount() {
		Util.Move_Panel("12_game_item_btn", false);
	}
	
	/// <summary>
	/// Slides the wave image in after a one-second delay, then calls Init_Wave to update the label
	/// and slide it again.
	/// </summary>
	public void Init_GameWave() {
		GameObject _wave_img = GameObject.Find("00_wave_img");
		iTween.MoveTo(_wave_img.gameObject, iTween.Hash("x", -390, "time", 0.75f, "delay", 1f, "easetype", iTween.EaseType.spring, "loopType", "none", 
            "oncomplete", "Init_Wave", "oncompletetarget", this.gameObject
        ));
	}
	
	void Init_Wave() {
		Update_GameWave();
	}
	
	public void Update_GameWave() {
        int _level = BaseGame.GetPlaywavelevel();
        tk2dTextMesh _textmesh = GameObject.Find("00_wave_value").GetComponent<tk2dTextMesh>();
        _textmesh.text = _level + "";

        tk2dSprite _wavesprite = GameObject.Find("00_wave_img").GetComponent<tk2dSprite>();
        _textmesh.Commit();
        // Small screens (screenSize up to 13) put the image at y -400 and slide it to x -310;
        // other screens slide it to -277. Bonus stages skip the slide.
        if (BaseGame.screenSize <= 13)
        {
            GameObject _wave_img = GameObject.Find("00_wave_img");
            _wave_img.transform.localPosition = new Vector3(_wave_img.transform.localPosition.x, -400f, _wave_img.transform.localPosition.z);
            if (!BaseGame.boardcontrol.bisBonusStage)
            {
                iTween.MoveTo(_wavesprite.gameObject, iTween.Hash("x", -310, "time", 0.75f, "delay", 1f, "easetype", iTween.EaseType.spring, "loopType", "none",
                    "oncomplete", "Complete_Wave", "oncompletetarget", this.gameObject));
            }
        }
        else if (!BaseGame.boardcontrol.bisBonusStage)
        {
            iTween.MoveTo(_wavesprite.gameObject, iTween.Hash("x", -277, "time", 0.75f, "delay", 1f, "easetype", iTween.EaseType.spring, "loopType", "none",
                "oncomplete", "Complete_Wave", "oncompletetarget", this.gameObject));
        }

        // Picks the sprite "wavel_" + (level/5 + 1): levels 1 to 4 give wavel_1 and levels 5 to 9
        // give wavel_2. If that sprite name does not exist, it falls back to wavel_5.
        if (!_wavesprite.SetSprite("wavel_" + (_level / 5 + 1)))
            _wavesprite.SetSprite("wavel_5");
	}
	
	void Complete_Wave() {
		GameObject _ani_img = GameObject.Find("00_wave_img");
	}
	
	/// <summary>
	/// Block score is 40 plus the subskill-5 value, or 60 plus that value for ONEBLOCK and
	/// TWOBLOCK. With a skill value of 5 on a ONEBLOCK, for character 7 with pet 20, the score is
	/// 65 + 20 = 85. Combos count only outside the bonus event.
	/// </summary>
	public void Check_BlockScore( BLOCK_KIND _kind, Vector3 _position) {
		int _score=40+DataManager.instance.get_SubSkill5_value(SaveLoad.instance.chr_skill5_level);
		switch(_kind) {
		case BLOCK_KIND.TWOBLOCK :
		case BLOCK_KIND.ONEBLOCK :
			_score=60+DataManager.instance.get_SubSkill5_value(SaveLoad.instance.chr_skill5_level);
			break;
		}
		BaseGame.AddPlayBlockBreak(1);
		if( !BaseGame.boardcontrol.bisBonusEvent) {
			set_combo(true, _position);
		}
		
		if( BaseGame.GetSelect_chr()==7 && BaseGame.GetSelect_pet()==20) {
			_score+=20;
		}
		Set_PlusGameScore(_score);
	}
	
	void Init_GameScore() {
		BaseGame.SetPlayScore(0);
		Update_Score(BaseGame.GetPlayScore());
	}
	
	public void Set_PlusGameScore(int _plus) {
		BaseGame.AddPlayScore(_plus);
		Update_Score(BaseGame.GetPlayScore());
	}
	
	/// <summary>
	/// Adds score times _mult on top of the current score, so 1000 with _mult 0.5 becomes 1500.
	/// </summary>
	public void Set_MultGameScore(float _mult) {
		float _score = BaseGame.GetPlayScore();
		_score*=_mult;
		BaseGame.AddPlayScore((int)_score);
		Update_Score(BaseGame.GetPlayScore());
	}
	
	void Update_Score(int _score) {
		if( score_textmesh==null) {
			score_textmesh = GameObject.Find("03_score_value").GetComponent<tk2dTextMesh>();
		}
		// The format adds group separators and shows "0" for zero: 1234567 gives "1,234,567".
		score_textmesh.text = string.Format("{0:###,###,###,##0}", _score) + "";
		score_textmesh.Commit();
	}
	
	/// <summary>
	/// max_limit comes from the character's level. Each bonus adds to both the total play time and
	/// max_limit: skill 1 above level 1, shop item 0 (+20, one unit used from stock), and pet 9.
	/// Character 5 with pet 18 raises max_limit only.
	/// </summary>
	void Init_GameHP() {
		int i = SaveLoad.instance.selectchr;
		max_limit = DataManager.instance.Get_CharHP(i, SaveLoad.instance.chr_level[i]);
		BaseGame.SetPlayTime(max_limit);
		
		if( SaveLoad.instance.chr_skill1_level>1 ) {
			int _plus=DataManager.instance.get_SubSkill1_value(SaveLoad.instance.chr_skill1_level);
			BaseGame.AddPlayTime(_plus);
			max_limit+=_plus;
			tk2dSprite _life_level = GameObject.Find("05_item_life_level").GetComponent<tk2dSprite>();
			_life_level.SetSprite("item_life_lv_" + SaveLoad.instance.chr_skill1_level);
		}

		if( SaveLoad.instance.shopitem_buy[0]>0 ) {
			BaseGame.AddPlayTime(20);
			max_limit+=20;
			
			SaveLoad.instance.shopitem_buy[0]--;
		}
		
		if( BaseGame.GetSelect_pet()==9 && SaveLoad.instance.pet_level[9]>0 ) { // 사슴
			float _plus=DataManager.instance.Get_PetStat(9, SaveLoad.instance.pet_level[9]);
			BaseGame.AddPlayTime((int)_plus);
			max_limit+=(int)_plus;
		}
		
		if( BaseGame.GetSelect_chr()==5 && BaseGame.GetSelect_pet()==18 ) {
			max_limit+=20;
		}
		
		int _maxhp=0;
		_maxhp=DataManager.instance.Get_maxHp(i);

        tk2dTextMesh g = GameObject.Find("05_hp_value").GetComponent<tk2dTextMesh>();
        g.text = max_limit.ToString();
        g.Commit();
        g.renderer.enabled = true;
        hp_slider = GameObject.Find("05_hp_progress").GetComponent<UISlider>();
        // The bar's width shows capacity against the character's maximum HP: 120 / 200 scales it
        // to 0.6.
        float _value=max_limit/(float)_maxhp;
        hp_slider.transform.localScale = new Vector3(_value,1,1);
		elapsedTime = 0;
		
		BaseGame.SetISplay_time(false);
		
		
		
		Set_HPEffect(true);
		
		tk2dSprite _chr_life_level = GameObject.Find("05_chr_life_level").GetComponent<tk2dSprite>();
		// The life-level icon is skill1 level / 2, at least 1, below level 15; levels 15 to 20
		// give 8, and 21 and up give 9. For example, level 9 gives icon 4.
		int _level=SaveLoad.instance.chr_skill1_level/2;
		if( SaveLoad.instance.chr_skill1_level<15 ) { 
			if( _level==0) _level=1;
		}else if( SaveLoad.instance.chr_skill1_level<21 ) {
			_level=8;
		}else {
			_level=9;
		}
		_chr_life_level.SetSprite("chr_life_lv_" + _level);
		
		Update_Time();
		
		
	}
	
	/// <summary>
	/// HP reward on clearing a board: the base clear bonus plus pet 10's stat, skipped during the
	/// bonus event.
	/// </summary>
	public void Set_GameTime() {
		int _addtime = DataManager.instance.get_AddClearHp();
		if( BaseGame.GetSelect_pet()==10 && SaveLoad.instance.pet_level[10] > 0) { // 병아리 - 기본값은 0
			_addtime+=(int)DataManager.instance.Get_PetStat(10, SaveLoad.instance.pet_level[10]);
		}
		if( !BaseGame.boardcontrol.bisBonusEvent)
			Set_PlusHP(_addtime);
		if( BaseGame.Getgune_count()>0) BaseGame.Setgune_count(0);
		BaseGame.gamecontrol.Update_GuneItemCount();
		Update_Time();
	}

    void Update_Time() {

		// Keeps elapsedTime from going below 0 after large HP gains from Set_PlusHP or revivals.
		if( elapsedTime<0) elapsedTime = 0;
		// During the bonus event or the result screen, the warning is hidden and the method
		// returns before draining, so HP does not drop.
		if( BaseGame.boardcontrol.bisBonusEvent || BaseGame.game_state==GAME_STATE.GAMERESULT) {
			isWarningAni=false;
			Set_WarningAni(false);
			return;
		}
		
		// HP is used up. The cat spends a life the same way as in Check_MyLife. Otherwise each
		// existing ball_1 to ball_5 is marked missed and GAMEEND is entered once.
		if( max_limit-elapsedTime<=0) {
			if( m_chr==4 && game_life>1) {
				game_life--;
				
				int index=SaveLoad.instance.chr_skill4_level[4];
				float hpValue=DataManager.instance.get_CatAddLife(index)+DataManager.instance.Get_RevivalCatHP(game_life);
				if( BaseGame.GetSelect_pet()==4) { // 햄스터
					hpValue+=5;
				}
				elapsedTime = BaseGame.GetPlayTime();
				elapsedTime = elapsedTime * (1-hpValue/max_limit);
				BaseGame.barscript.SetRevival(game_life-1);
				
				Change_GameState(GAME_STATE.CONTINUE);
			}else {
				
				GameObject[] _gameballs = new GameObject[5];
				for( int j=0;j<5;j++ ) {
					_gameballs[j] = GameObject.Find("ball_" + (j+1));
					if( _gameballs[j]!=null ) {
						Set_HPEffect(false);
						_gameballs[j].GetComponent<ball_script>().MissedBall();
					}
				}
				
				
				UISlider _slider = GameObject.Find("05_hp_progress").GetComponent<UISlider>();
				_slider.sliderValue = 0;
				if( BaseGame.game_state != GAME_STATE.GAMEEND)
					Change_GameState(GAME_STATE.GAMEEND);
			}
		}
		
		
		// Above 10 HP left the warning stays hidden and warningCount follows silently. At 10 or
		// less the warning starts once, and a new number pops each time the whole part changes:
		// 9.7 shows 9, then 8.99 shows 8.
		if( max_limit-elapsedTime>10 ) {
			isWarningAni=false;
			Set_WarningAni(false);
			mWarningCount.renderer.enabled = false;
			warningCount=(int)(max_limit-elapsedTime);
		}else if( max_limit-elapsedTime<=10) {
			// 10초 이하인 경우
			if( !isWarningAni && BaseGame.game_state==GAME_STATE.GAME) {
				Set_WarningAni(true);
				isWarningAni=true;
			}
            if (warningCount != (int)(max_limit - elapsedTime))
            {
				warningCount=(int)(max_limit-elapsedTime);
				SetWarningCount(warningCount);
			}
		}
		
		// No drain while a refill animates, so the slider and elapsedTime do not compete. HP
		// drains 1.3 per game second, or 1.17 for character 6 with pet 17; the slider uses the
		// total play time as its denominator.
		if( !bisChangeHP) {
			hp_slider.sliderValue = 1-elapsedTime /BaseGame.GetPlayTime();
			if( BaseGame.GetSelect_chr()==6 && BaseGame.GetSelect_pet()==17 ) {
				elapsedTime+=Time.deltaTime*1.17f;
			}else {
				elapsedTime+=Time.deltaTime*1.3f;
			}
		}
	}


    /// <summary>
    /// Recording the time starts the pop animation that UpdateWarningCount plays.
    /// </summary>
    public void SetWarningCount( int count)
    {
        mWarningCountTime = Time.time;
        warningCount = count;
        mWarningCount.text = "" + count;
        mWarningCount.renderer.enabled = true;
        mWarningCount.Commit();
    }

    /// <summary>
    /// For 0.5 seconds the number fades (alpha 1 - 2t) and grows to 11t times its original scale.
    /// At t = 0.25 that is alpha 0.5 and 2.75 times the scale. It then resets, hides, and sets the
    /// time to -1 to stop.
    /// </summary>
    private void UpdateWarningCount()
    {
        if (mWarningCountTime < 0)
            return;
        float remake = Time.time - mWarningCountTime;
        if (remake <= 0.5f)
        {
            Color _color = new Color(1, 1, 1, 1);
            _color.a = 1 - remake * 2;
            mWarningCount.color = _color;
            mWarningCount.Commit();
            mWarningCount.transform.localScale = mWarningCountScale * remake * 11;
        }
        else
        {
            mWarningCount.color = new Color(1, 1, 1, 1);
            mWarningCount.transform.localScale = mWarningCountScale;
            mWarningCount.renderer.enabled = false;
            mWarningCountTime = -1f;
        }

    }
	
	/// <summary>
	/// Showing bounces the sprite on a ping-pong tween toward y warningPos - 30, which is -454.
	/// That is above warningCheckPos (-504), so Update shows the text near the top of each bounce.
	/// Hiding destroys the looping tween and parks the sprite at -624, below that line.
	/// </summary>
	void Set_WarningAni(bool isView) {
		obj_warning=GameObject.Find("01_warning_effect0");
		ani_warning = obj_warning.GetComponent<tk2dAnimatedSprite>();
		if( isView) {
			ani_warning.Play("game_warning_1");
			iTweenExtensions.MoveTo(obj_warning, 
				new Vector3(-138, warningPos-30, -135), 
				0.2f, 0.8f, EaseType.easeInOutBounce, LoopType.pingPong);
			
			warning_bg_sprite.gameObject.SetActive(true);
			warning_eff_sprite.gameObject.SetActive(true);
			warning_txt_sprite.gameObject.SetActive(true);
		}else {
			ani_warning.Stop();
			Destroy(obj_warning.GetComponent<iTween>());
			obj_warning.transform.localPosition=new Vector3(-138, warningPos-200, -135);
			
			warning_bg_sprite.gameObject.SetActive(false);
			warning_eff_sprite.gameObject.SetActive(false);
			warning_txt_sprite.gameObject.SetActive(false);
			
			obj_warning=null;
		}
		
	}
	
	
	/// <summary>
	/// Flips the pulse direction and restarts the one-second leg timer that Update checks.
	/// </summary>
	void fade_Change() {
		if( !fade_flag) {
			fadeDir = 1;
			wait_time = 0;
			fade_flag = true;
		}else {
			fadeDir = -1;
			wait_time = 0;
			fade_flag = false;
		}
	}
	
	/// <summary>
	/// Showing loops a rotation and a scale pulse on the life effect; hiding stops every iTween on
	/// that object.
	/// </summary>
	void Set_HPEffect(bool _isView) {
		GameObject _effectobj=GameObject.Find("05_game_life_effect");
		if( _isView ) {
			iTween.RotateTo(_effectobj, iTween.Hash("z", 180, "time", 2, "easeType", "linear", "looptype", "pingPong"));
			iTweenExtensions.ScaleTo(_effectobj, new Vector3(0.7f, 0.7f,1.0f), 0.6f, 0, EaseType.linear, LoopType.pingPong);
		}else {
			for( int i=0;i<2;i++) {
				iTween.Stop(_effectobj);
			}
		}
	}
	
	/// <summary>
	/// Gives HP back by lowering elapsedTime and starts an animated refill. From 60 with _plus 10,
	/// elapsedTime becomes 50 while nPrev_HP stays at 60. It does nothing after GAMEEND.
	/// </summary>
	public void Set_PlusHP(int _plus) {
		if( BaseGame.game_state==GAME_STATE.GAMEEND) return;
		bisChangeHP = true;
		nPrev_HP = elapsedTime;
		elapsedTime-=_plus;
	}
	
	/// <summary>
	/// Moves the shown value down 0.5 per FixedUpdate tick. From 60 to 50 that shows 21 values (60,
	/// 59.5 … 50), then stops on the next tick and hands drain back to Update_Time.
	/// </summary>
	public void Update_HP() {
		if( nPrev_HP<elapsedTime ) {
			bisChangeHP = false;
			return;
		}
		hp_slider.sliderValue = 1-nPrev_HP /BaseGame.GetPlayTime();
		nPrev_HP-=0.5f;
	}
	
	void Init_GameGold(){
		BaseGame.SetPlayGold(0);
		Update_Gold(BaseGame.GetPlayScore());
	}
	public void Set_PlusGameGold(int _plus){
		BaseGame.AddPlayGold(_plus);
		Update_Gold(BaseGame.GetPlayGold());
	}
	/// <summary>
	/// Uses the same group-separator format as the score.
	/// </summary>
	void Update_Gold(int _gold) {
		if( gold_textmesh==null) {
			gold_textmesh = GameObject.Find("01_gold_value").GetComponent<tk2dTextMesh>();
		}
		gold_textmesh.text = string.Format("{0:###,###,###,##0}", BaseGame.GetPlayGold()) + "";
		gold_textmesh.Commit();
	}
	
	
	
	/// <summary>
	/// Finds and hides the ten popups "10_combo_text" to "19_combo_text" on the first call. Each
	/// hit restarts the combo timer. From the second hit in a row it shows a popup in the next
	/// slot; slots cycle 0 to 8, and the index resets after passing comboViewMaxIndex - 2. Passing
	/// false ends the combo.
	/// </summary>
	public int set_combo(bool _isset, Vector3 _pos) {
		if( combo_textmesh==null) {
			comboViewIndex=0;
			comboViewMaxIndex = 10;
			comboViewCount = new int[comboViewMaxIndex];
			combo_textmesh = new tk2dTextMesh[comboViewMaxIndex];
			comboColor = new Color(1,1,1,0);
			comboMax=60;
			for(int i=0;i<comboViewMaxIndex;i++) {
				combo_textmesh[i] = GameObject.Find((10+i) + "_combo_text").GetComponent<tk2dTextMesh>();
				View_Combo(false, i, Vector3.zero);
			}
		}
		iscombo = _isset;
		comboTime = 0;
		if( _isset ) {
			comboCount++;
			if( comboCount>1 ) {
				BaseGame.AddPlaycomboCount(1); // 최대 콤보수
				Check_ComboPanel(comboCount);
				View_Combo(true, comboViewIndex, _pos);
				comboViewIndex++;
				if( comboViewIndex>comboViewMaxIndex-2 ) {
					comboViewIndex=0;
				}
			}
		}else {
			comboCount=0;
			BaseGame.combopanelscript.Hide_Animal(true);
		}
		return comboCount;
	}
	
	public void Hide_ComboTextmesh() {
		if( combo_textmesh!=null) {
			for(int i=0;i<comboViewMaxIndex;i++) {
				View_Combo(false, i, Vector3.zero);
			}
		}
	}
	
	void View_Combo(bool _isview, int _index, Vector3 _pos) {
		if( _isview) {
			// Popup value is combo count times 20: a combo of 3 shows "+ 60" and lasts 50 ticks.
			// Pet 0's bonus is added to the score after the combo bonus is recorded, so the combo
			// bonus total leaves it out.
			int _score=comboCount*20;
			comboViewCount[_index]=50;
			comboColor.a=1;
			combo_textmesh[_index].color=comboColor;
			combo_textmesh[_index].text="+ " + _score;
			combo_textmesh[_index].Commit();
			combo_textmesh[_index].gameObject.transform.position = new Vector3(_pos.x, _pos.y, _pos.z-20);
			
			BaseGame.AddPlaycomboBonus(_score); // Combo로 얻은 Score
			if( BaseGame.GetSelect_pet()==0 && SaveLoad.instance.pet_level[0]>0 ) { // 병아리
				int _up=(int)DataManager.instance.Get_PetStat(0, SaveLoad.instance.pet_level[0]);
				_score+=_up;
			}
			Set_PlusGameScore(_score);
			
		}else {
			comboViewCount[_index]=0;
			comboColor.a=0;
			combo_textmesh[_index].color=comboColor;
			combo_textmesh[_index].Commit();
		}
	}
	
	/// <summary>
	/// A combo ends on the 61st tick with no hit (comboMax 60). Each popup keeps full alpha until
	/// 24 ticks are left, then fades as count*2/100, from 0.48 down to 0.02, and hides at 0.
	/// </summary>
	void Update_Combo() {
		if(BaseGame.game_state != GAME_STATE.GAME || BaseGame.isPause ) return;
		if( iscombo ) {
			comboTime++;
			if( comboTime>comboMax ) {
				set_combo(false, Vector3.zero);
			}
		}
		for(int i=0;i<comboViewMaxIndex;i++) {
			if( comboViewCount[i]>0) {
				comboViewCount[i]--;
				if( comboViewCount[i]<=0 ) {
					View_Combo(false, i, Vector3.zero);
				}else if( comboViewCount[i]<25) {
					comboColor.a=comboViewCount[i]*2f/100;
					combo_textmesh[i].color=comboColor;
					combo_textmesh[i].Commit();
				}
			}
		}
	}
	
	/// <summary>
	/// Only exact counts 10, 20 and 30 start combo panel actions 0, 1 and 2; other counts do
	/// nothing.
	/// </summary>
	void Check_ComboPanel(int _combocount) {
		if( _combocount==10 ) {
			BaseGame.combopanelscript.Set_ComboPanelAction(0, true);
		}else if( _combocount==20 ) {
			BaseGame.combopanelscript.Set_ComboPanelAction(1, true);
		}else if( _combocount==30 ) {
			BaseGame.combopanelscript.Set_ComboPanelAction(2, true);
		}
	}
}

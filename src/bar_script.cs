/*
 * Controls the player's bar that the ball bounces off. It picks head and body clips from the
 * character index, bar type and bar state, and flashes a trail sprite after fast horizontal drags.
 * It also runs the timed magnet, laser and alchemy effects, bends the ball's velocity on contact,
 * shows pooled score popups and plays a staged death sequence. Update drives each subsystem every
 * frame, and most of them do nothing unless BaseGame.game_state is GAME. Set_BarState is where
 * type and state change and the head clip is chosen. Init_Bar needs bar_anim and the revival text
 * that Start looks up, so it must run after Start.
 */
using UnityEngine;


// 캐릭터 상태 관리
public enum BAR_TYPE					
{
	/// <summary>
	/// The numeric values index the name table in Get_HeadAniName, so their order must match that
	/// table; CURRENT is not a real type but tells Set_BarState to keep the present one.
	/// </summary>
	NORMAL = 0,
    SMALL = 1, 
	LARGE = 2,
    DIE = 3,
	LONG = 4,
	GUNE = 5,
	CURRENT = 6
};

/// <summary>
/// IDLE, LEFT and RIGHT index the clip suffix tables; CURRENT tells Set_BarState to keep the
/// present state, and in the death sequence for character 6 it also marks the last step.
/// </summary>
public enum BAR_STATE
{
	IDLE = 0,
	LEFT = 1,
	RIGHT = 2,
	CURRENT = 3
};

public class bar_script : MonoBehaviour {

	/// <summary>
	/// Horizontal distance the bar must cover between two 0.1-second samples in Check_BarMove
	/// before the drag trail is shown.
	/// </summary>
	private const float FLOAT_DragDetection = 90f;

	private GameObject mGameController;

	public bool isAutomove;

	/// <summary>
	/// Static so other scripts can reach the bar transform; Awake assigns it, so it refers to the
	/// most recently woken instance.
	/// </summary>
	public static Transform obj_player;
	public static Transform obj_player_other;

	private bool ismagnetic;

	/// <summary>
	/// Previous type and state, copied in Set_BarState just before the new values are stored.
	/// </summary>
	private BAR_TYPE bar_retype; 
	private BAR_TYPE bar_type; 
	private BAR_STATE bar_state; 
	private BAR_STATE bar_restate;

	// 드래그 판단 관련
	private float backup_pos;
	private float current_pos;
	private float distance_pos;
	
	// 이펙트 관련
	private bool	  iseffect;		// 이펙트가 활성화 되어 있는지 
	private int       effectCount;
	private int       effectMaxCount;
	
	/// <summary>
	/// Accumulates frame time so drag sampling in Check_BarMove happens at most every 0.1 seconds
	/// instead of every frame.
	/// </summary>
	private float dragDelay;

	// Bar 바디 1개, 머리 1개, 이펙트 1개
	private tk2dAnimatedSprite bar_bodyanim;
	private tk2dAnimatedSprite bar_anim;
	private tk2dAnimatedSprite getEff;
	private tk2dAnimatedSprite continueEff;
	private tk2dSprite[] bar_bodyeffect;
	private Vector3 bar_basepos;
	
	// 래이져 관련
	private float      bar_lazer_count;
	private float      bar_lazer_Maxcount;
	
	//연금 술사 관련
	private float      bar_Alchemy_count;
	private float      bar_Alchemy_Maxcount;

	// 마그넷 관련
	private float    bar_magnetic_count;
	private float    bar_magnetic_Maxcount;
	private GameObject[] bar_magnetic_effect;
	private GameObject bar_magnetic_collider;

	// 펫 관련
	private tk2dSprite bar_pet;

	/// <summary>
	/// Negative means no revival countdown is animating; SetRevival stores the start time here and
	/// CheckRevival puts it back to -1 when done.
	/// </summary>
	private float mRevivalTime = -1f;
	private int mRevivalCount;
	private tk2dTextMesh mRevivalTextMesh;
	private Vector3 mRevivalScale;
	
	// weapon
	private int[]    scoreViewCount;
	/// <summary>
	/// scoreViewCount holds, for each popup slot, how many more Update_ColiderScore passes the text
	/// stays visible.
	/// </summary>
	private int      scoreViewMaxIndex;
	private int      scoreViewIndex;
	
	private Color    addscore_textColor;
	private tk2dTextMesh[] addscore_textmesh;
	
	/// <summary>
	/// Selected character index, read once in Awake; values 5, 6 and 7 turn on special cases
	/// throughout.
	/// </summary>
	private int m_chr;
	
	// 죽었을때 연출 기초(0 : 죽음, 1 : 카메라 및 물체 이동 시작, 2 : 몸뚱이와 공이 이동 끝, 3 : 게임화면으로 이동 )
	private int      dieani_step;
	// 죽었을대 흰색화 연출
	private float    dieani_color;
	// 공의 이미지 보여지는 게임 오브젝트
	private GameObject obj_petdie;
	private GameObject obj_die_action;
	private tk2dSprite sprite_petdie;
	
	void Awake ()
	{
		// Registers this instance globally and caches the second mover; character 5 gets that
		// mover raised by 10 units in local y.
		m_chr = BaseGame.GetSelect_chr();
		
		BaseGame.barscript = gameObject.GetComponent<bar_script>();
		
		obj_player = transform;
		obj_player_other = GameObject.Find("mover_other").transform;
		if (m_chr == 5)
		{
			Vector3 vec = obj_player_other.localPosition;
			vec.y = vec.y +10;
			obj_player_other.localPosition = vec;
		}
		bar_basepos = new Vector3(transform.position.x,transform.position.y,transform.position.z); // 처음 Bar 위치
	
		// The first laser or alchemy trigger waits 5 seconds; after that the interval comes from
		// DataManager for the character's level.
		if (m_chr == 6)
		{
			bar_lazer_count = 0;
			bar_lazer_Maxcount = 5;
		}
		if (m_chr == 7)
		{
			bar_Alchemy_count = 0;
			bar_Alchemy_Maxcount = 5;
		}
	}

	void Start ()
	{
		mGameController = GameObject.FindGameObjectWithTag("GameController");

		bar_anim = GetComponent<tk2dAnimatedSprite>();
		mRevivalTextMesh = GameObject.Find("RevivalCount").GetComponent<tk2dTextMesh>();
		mRevivalTextMesh.renderer.enabled = false;
		mRevivalScale = mRevivalTextMesh.transform.localScale;
		// Start with no countdown running, so CheckRevival returns at once until SetRevival is
		// called.
		mRevivalTime = -1;
		mRevivalCount = 0;

		getEff = GameObject.Find("getCoinEff").GetComponent<tk2dAnimatedSprite>();
		// Alpha 0 keeps both effect sprites invisible until GetCoinEff or count turns them on.
		getEff.color = new Color(1.0f,1.0f,1.0f,0.0f);
		continueEff = GameObject.Find("continueEff").GetComponent<tk2dAnimatedSprite>();
		continueEff.color = new Color(1.0f,1.0f,1.0f,0.0f);
	}

	string Get_EffectName(int _index)
	{
		// For example, character 2 with index 0 gives "hero3_body_move_3".
		string tmpName = "hero"+(m_chr+1)+"_body_move_"+(_index+3);
		
		return tmpName;
	}

	string Get_DieImageName()
	{
		string[] tmpName = new string[8];
		// 캐릭터 별로 넣어주어야 함
		tmpName[0] = "hero1_head_die_3";
		tmpName[1] = "hero2_head_die_3";					
		tmpName[2] = "hero3_head_die_3";					
		tmpName[3] = "hero4_head_die_3";					
		tmpName[4] = "hero5_head_die_3";					
		tmpName[5] = "hero6_head_die_3";							
		tmpName[6] = "hero7_head_die_3_1";		
		tmpName[7] = "hero8_head_die";						
		
		// Eight entries, so m_chr must be 0 to 7 or the lookup throws.
		return tmpName[m_chr];
	}
	public void GetCoinEff()
	{
		// The effect shows at half alpha, and the completion delegate hides it again when the clip
		// ends.
		getEff.color = new Color(1.0f,1.0f,1.0f,0.5f);
		getEff.animationCompleteDelegate = getEff_CompleteDelegate;
		getEff.Play("effect_bonus_top");
	}
	
	void getEff_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		getEff.color = new Color(1.0f,1.0f,1.0f,0.0f);
	}
	
	/// <summary>
	/// Only case 3 makes the sprite visible, so 2 and 1 are meant to follow a 3 and just switch the
	/// clip; 0 hides it, and any other value changes nothing.
	/// </summary>
	public void count(int num)
	{
		switch(num)
		{
		case 0:
			continueEff.color = new Color(1.0f,1.0f,1.0f,0.0f);
			break;
		case 3:
			continueEff.color = new Color(1.0f,1.0f,1.0f,1.0f);
			continueEff.Play("continue_3");
			break;
		case 2:
			continueEff.Play("continue_2");
			break;
		case 1:
			continueEff.Play("continue_1");
			break;
		}
	}
	string Get_HeadAniName(BAR_TYPE Type, BAR_STATE State)
	{
		string tmpName;
		
		string[] tmpType = new string[7];
							
		tmpType[0] = "normal";
		tmpType[1] = "small";
		tmpType[2] = "large";					
		tmpType[3] = "die";					
		tmpType[4] = "long";					
		tmpType[5] = "gune";					
		tmpType[6] = "current";					
		
		// Characters 6 and 7 use a four-entry suffix table. Normal, small and large map every
		// non-idle state to 1, while die, long and gune give 0, 1 or 2 by direction, so character
		// 6 dying while facing right plays "chr7_head_die_2".
		if (m_chr == 6)
		{
			if (Type < BAR_TYPE.DIE)
			{
				string[] tmpName2 = new string[4];
	
				tmpName2[0] = "0";
				tmpName2[1] = "1";					
				tmpName2[2] = "1";					
				tmpName2[3] = "1";
			
				tmpName = "chr"+(m_chr+1)+"_head_"+tmpType[(int)Type]+"_"+tmpName2[(int)State];	
			}
			else
			{
				string[] tmpName2 = new string[4];
			
				tmpName2[0] = "0";
				tmpName2[1] = "1";					
				tmpName2[2] = "2";					
				tmpName2[3] = "2";
	
				tmpName = "chr"+(m_chr+1)+"_head_"+tmpType[(int)Type]+"_"+tmpName2[(int)State];
			}
			
		}
		else if (m_chr == 7)
		{
			if (Type < BAR_TYPE.DIE)
			{
				string[] tmpName2 = new string[4];
	
				tmpName2[0] = "0";
				tmpName2[1] = "1";					
				tmpName2[2] = "1";					
				tmpName2[3] = "1";
			
				tmpName = "chr8"+"_head_"+tmpType[(int)Type]+"_"+tmpName2[(int)State];	
			}
			else
			{
				string[] tmpName2 = new string[4];
			
				tmpName2[0] = "0";
				tmpName2[1] = "1";					
				tmpName2[2] = "2";					
				tmpName2[3] = "2";
	
				tmpName = "chr8"+"_head_"+tmpType[(int)Type]+"_"+tmpName2[(int)State];
			}
			
		}
		else
		{
			// Other characters use only 0 for idle and 1 for either direction, so character 0
			// large and moving left gives "chr1_head_large_1".
			string[] tmpName2 = new string[3];
			
			tmpName2[0] = "0";
			tmpName2[1] = "1";					
			tmpName2[2] = "1";					
			
			tmpName = "chr"+(m_chr+1)+"_head_"+tmpType[(int)Type]+"_"+tmpName2[(int)State];	
		}
		
		return tmpName;
	}

	string Get_BodyAniName(BAR_STATE State)
	{
		string[] tmpName = new string[3];
		
		// Every state maps to "0", so the body clip is always "chrN_body_0" for the selected
		// character.
		tmpName[0] = "0";
		tmpName[1] = "0";					
		tmpName[2] = "0";					
		
		string tmpName2 = "chr"+(m_chr+1)+"_body_"+tmpName[(int)State];	
		
		return tmpName2;
	}

	/// <summary>
	/// Resets the bar for a new round: centers it at x 0, turns the magnet, trail and death display
	/// off, and forces the normal idle clips.
	/// </summary>
	public void Init_Bar()
	{
		if (bar_bodyanim == null)
		{
			bar_bodyanim = GameObject.Find("mover_body").GetComponent<tk2dAnimatedSprite>();
		}

		MeshRenderer petRenderer = GameObject.Find("mover_pet").GetComponent<MeshRenderer>();
		tk2dSprite petSprite = GameObject.Find("mover_pet").GetComponent<tk2dSprite>();
		bar_pet = petSprite;
		if (BaseGame.GetSelect_pet() == -1)
		{
			petRenderer.enabled  = false;
		}
		else
		{
			petRenderer.enabled  = true;
		}

		bar_basepos.x = 0;
		Set_Magnetic(false); // 마그넷 초기화
		// Set_BarState returns early when the bar is already normal and idle, which is why the
		// clips are also played explicitly below.
		Set_BarState(BAR_TYPE.NORMAL,BAR_STATE.IDLE);
		obj_player.transform.localPosition = bar_basepos;
		Util_Game.Update_TouchBar();
		// Seeding current_pos with the reset position keeps the first drag sample from measuring
		// the jump back to center as a drag.
		current_pos = obj_player.position.x;
		
		Init_BarEffect(false);
		Set_Dieani(false);
		
		bar_anim.Play(Get_HeadAniName(BAR_TYPE.NORMAL,BAR_STATE.IDLE));
		bar_bodyanim.Play(Get_BodyAniName(BAR_STATE.IDLE));
		// 펫
		if (SaveLoad.instance.selectpet != -1)
		{
			// Pet 20 shows an animated child object and hides the static pet renderer, while other
			// pets swap the static sprite to "pet_" plus index + 1.
			if (BaseGame.GetSelect_pet() == 20)
			{
				tk2dAnimatedSprite ballani = GameObject.Find("mover_pet").transform.Find("moverpet_animation").gameObject.GetComponent<tk2dAnimatedSprite>();
				ballani.Play("pet_21_ani");
				ballani.renderer.enabled = true;
				GameObject service = GameObject.Find("mover_pet");
				service.renderer.enabled = false;
			}
			else
			{
				petSprite.SetSprite("pet_"+(BaseGame.GetSelect_pet()+1));
			}
		}
	
		mRevivalTextMesh.color = new Color(1f,1f,1f,1f);
		mRevivalTextMesh.transform.localScale = mRevivalScale;
		mRevivalTextMesh.renderer.enabled = false;
		mRevivalTime = -1;

		// The popup pool is built once: ten text meshes named "10_addscore_text" through
		// "19_addscore_text" are looked up and hidden.
		if (addscore_textmesh == null)
		{
			scoreViewIndex = 0;
			scoreViewMaxIndex = 10; // 10개 배열 생성
			scoreViewCount = new int[scoreViewMaxIndex]; 
			addscore_textmesh = new tk2dTextMesh[scoreViewMaxIndex];
			addscore_textColor = new Color(1,1,1,0);
			for (int i=0;i<scoreViewMaxIndex;i++)
			{
				addscore_textmesh[i] = GameObject.Find((10+i)+"_addscore_text").GetComponent<tk2dTextMesh>();
				View_ColiderScore(0,false,i,Vector3.zero);
			}
		}
	}


	public void SetRevival(int count)
	{
		// Starts the pop animation that CheckRevival plays over the next half second.
		mRevivalTime = Time.time;
		mRevivalCount = count;
		mRevivalTextMesh.text = "" + mRevivalCount;
		mRevivalTextMesh.renderer.enabled = true;
		mRevivalTextMesh.Commit();
	}

	void CheckRevival()
	{
		if (mRevivalTime < 0)
		{
			return;
		}

		// Over 0.5 seconds alpha falls as 1 - 2t while scale grows as 11t times the base; at t =
		// 0.25 that is alpha 0.5 and 2.75 times scale, and at t = 0.5 it is alpha 0 and 5.5 times
		// scale.
		float rt = Time.time - mRevivalTime;
		float showTime = 0.5f;
		if (rt <= showTime)
		{
			Color c = new Color(1f,1f,1f,1f);
			c.a = 1f - rt * 2;
			mRevivalTextMesh.color = c;
			mRevivalTextMesh.Commit();
			mRevivalTextMesh.transform.localScale = mRevivalScale * rt * 11;
		}
		else
		{
			// After the window the text is restored to full alpha and base scale but hidden, so
			// the next SetRevival starts clean.
			mRevivalTextMesh.color = new Color(1f,1f,1f,1f);
			mRevivalTextMesh.transform.localScale = mRevivalScale;
			mRevivalTextMesh.renderer.enabled = false;
			mRevivalTime = -1;
		}
	}

	/// <summary>
	/// Same reset as Init_Bar except that the bar keeps its position and the revival text and score
	/// pool are left alone.
	/// </summary>
	public void Revive_Bar()
	{
		if (bar_bodyanim == null)
		{
			bar_bodyanim = GameObject.Find("mover_body").GetComponent<tk2dAnimatedSprite>();
		}

		MeshRenderer petRenderer = GameObject.Find("mover_pet").GetComponent<MeshRenderer>();
		tk2dSprite petSprite = GameObject.Find("mover_pet").GetComponent<tk2dSprite>();
		bar_pet = petSprite;
		if (BaseGame.GetSelect_pet() == -1)
		{
			petRenderer.enabled  = false;
		}
		else
		{
			petRenderer.enabled  = true;
		}

		Set_Magnetic(false); // 마그넷 초기화

		Set_BarState(BAR_TYPE.NORMAL,BAR_STATE.IDLE);
		Util_Game.Update_TouchBar();

		Init_BarEffect(false);
		Set_Dieani(false);
		
		bar_anim.Play(Get_HeadAniName(BAR_TYPE.NORMAL,BAR_STATE.IDLE));
		bar_bodyanim.Play(Get_BodyAniName(BAR_STATE.IDLE));
		// 펫
		if (SaveLoad.instance.selectpet != -1)
		{
			petSprite.SetSprite("pet_"+(BaseGame.GetSelect_pet()+1));
		}
	}

	void Update ()
	{
		// Auto-move runs before the drag check, so a position set by following the ball counts in
		// that frame's drag sample.
		Update_AutoMove ();
		Check_BarMove(); // Drag 판단
		Update_BarEffect(); // 이펙트 갱신
		Update_Magnetic(); // 마그넷
		CheckRevival();
		Update_ColiderScore(false);

		Update_AndroidLazer(); // 안드로이드 래이져
		Update_PandaAlchemy();
	}
	
	// 드래그 판단
	public void Check_BarMove()
	{
		if (BaseGame.game_state != GAME_STATE.GAME) { return; }
	
		dragDelay += Time.deltaTime;
		if(dragDelay < 0.1f)
		{
			// n 프레임 마다 이펙트 체크
			return;
		}
		// 마지막 위치 
		backup_pos = current_pos;
		// Sample the bar's x every 0.1 seconds; the difference from the previous sample decides
		// the trail direction.
		current_pos = obj_player.position.x;
		
		distance_pos = current_pos - backup_pos;
		
		// -90이하 움직이면 이펙트 작동
		// 90이상             "
		int direct = 0;
		// For example, going from x 100 to x -20 gives -120, which is past -90, so the trail is
		// shown for a leftward drag.
		if(distance_pos < -FLOAT_DragDetection)
		{
			// 좌
			direct = -1;
		}
		else if(distance_pos >  FLOAT_DragDetection)
		{
			// 우
			direct =  1;
		}
		// The timer resets whether or not a drag was detected, so samples stay 0.1 seconds apart.
		dragDelay = 0.0f;
		
		if(direct != 0)
		{
			Set_BarEffect(backup_pos,current_pos,direct);
		}
	}
	
	// 이펙트 관련
	void Init_BarEffect(bool _isview)
	{
		// 이펙트
		if(bar_bodyeffect == null)
		{	
			// Two slots are allocated, but only slot 0 is looked up and handled by both loops.
			bar_bodyeffect = new tk2dSprite[2];
			
			for(int i=0; i< 1; i++)
			{
				bar_bodyeffect[i] = GameObject.Find("mover_bar_effect" + i).GetComponent<tk2dSprite>();
				if (_isview == true)
				{
					bar_bodyeffect[i].color = new Color (1,1,1,1);
				}
				else
				{
					bar_bodyeffect[i].color = new Color (1,1,1,0);	
				}
				bar_bodyeffect[i].SetSprite(Get_EffectName(i));
			}
		}
		else
		{
			for(int i=0; i< 1; i++)
			{
				if (_isview == true)
				{
					bar_bodyeffect[i].color = new Color (1,1,1,1);
				}
				else
				{
					bar_bodyeffect[i].color = new Color (1,1,1,0);	
				}
				bar_bodyeffect[i].SetSprite(Get_EffectName(i));
			}
		}
		// 보임 활성화
		iseffect = _isview;
		effectCount = 0;
		effectMaxCount = 10;
		
		// 변수 초기화
		backup_pos  = obj_player.position.x;
		current_pos = obj_player.position.x;
		distance_pos = 0.0f;
	}
	
	// 이펙트 설정
	void Set_BarEffect(float _backup_pos,float _current_pos,int _direct)
	{
		// 이펙트 연출
		float effectPos_Length = Vector2.Distance(new Vector2(_backup_pos,0),new Vector2(_current_pos,0))/3;
		
		float new_posx;
		for(int i=0;i<1;i++)
		{
			if(_direct < 0)
			{
				new_posx = _current_pos + ( effectPos_Length * (i+1));
				bar_bodyeffect[i].FlipX = false;
			}
			else
			{
				// A rightward drag places the trail to the left of the bar and flips it
				// horizontally.
				new_posx = _current_pos + (-(effectPos_Length * (i+1)));
				bar_bodyeffect[i].FlipX = true;
			}
		
			bar_bodyeffect[i].gameObject.transform.position = new Vector3(new_posx,bar_bodyeffect[i].gameObject.transform.position.y,bar_bodyeffect[i].gameObject.transform.position.z);
		}
		
		// Makes the trail visible and restarts its 10-frame lifetime.
		Init_BarEffect(true);
	}
	
	void Update_BarEffect()
	{
		// 이펙트 연출
		if(iseffect)
		{
			effectCount++;
			if(effectCount > effectMaxCount)
			{
				Init_BarEffect(false);
			}
		}
	}
	// 마그넷 관련
	public void Set_Magnetic(bool _isset)
	{
		// 최초 게임실행 시
		if (bar_magnetic_effect == null)
		{
			// Effect objects and the magnet collider are looked up on the first call only.
			bar_magnetic_effect = new GameObject[2];
			
			bar_magnetic_effect[0] = GameObject.Find("mover_effect1");
			bar_magnetic_effect[1] = GameObject.Find("mover_effect2");
			bar_magnetic_collider = GameObject.Find("mover_magnetcollider");
		}
		ismagnetic = _isset;

		// Every call restarts the timer, so turning the magnet on while it is already active
		// extends it to a full duration.
		bar_magnetic_count = 0.0f; 
		bar_magnetic_Maxcount = DataManager.instance.GetMagneticTime();
		

		// Duration is the base time, plus the character 2 sub-skill bonus when its level is above
		// 1, plus the pet 3 stat when that pet has a level. Pairing character 2 with pet 6 then
		// adds 15%, so a base of 10 with a sub-skill bonus of 2 gives (10 + 2) × 1.15 = 13.8
		// seconds.
		if(m_chr == 2 && SaveLoad.instance.chr_skill4_level[2] > 1) // sub skill
		{
			float f_stat = DataManager.instance.get_SubSkill4_value(2,SaveLoad.instance.chr_skill4_level[2]);
			bar_magnetic_Maxcount += f_stat;
		}

		
		// 2014.11.25 마그넷 시간 펫 스텟 증가
		if(BaseGame.GetSelect_pet() == 3 && SaveLoad.instance.pet_level[3] > 0) // skill
		{			
			float f_stat = DataManager.instance.Get_PetStat(3,SaveLoad.instance.pet_level[3]);
			bar_magnetic_Maxcount += f_stat;
		}
		
		
		// 츠바사 9단계 마그넷지속시간 15% 증가
		if(BaseGame.GetSelect_chr() == 2 && BaseGame.GetSelect_pet() == 6)
		{
			bar_magnetic_Maxcount += bar_magnetic_Maxcount*15f/100f;
		}

		// 팝업 에서 마그넷 사용시 최초 연출 설정
		bar_magnetic_effect[0].transform.localScale = new Vector3(1.5f,1.5f,1.0f);


		if (_isset)
		{
			// 마그넷 연출 시작 / 마그넷 객체 불러와서 이펙트 연출
			iTweenExtensions.ScaleTo(bar_magnetic_effect[0], new Vector3(0.1f,0.1f,1.0f), 0.5f, 0.0f, EaseType.linear, LoopType.loop); 
			bar_magnetic_effect[0].renderer.enabled = true;
			Set_BarState(BAR_TYPE.NORMAL, BAR_STATE.CURRENT);
			bar_magnetic_collider.transform.collider.enabled = true;
			
		}
		else
		{
			// With pet 20 the effect and collider stay on when the magnet is turned off.
			if (BaseGame.GetSelect_pet() != 20)
			{
				bar_magnetic_effect[0].renderer.enabled = false;
				iTween.Stop(bar_magnetic_effect[0]); 
				bar_magnetic_collider.transform.collider.enabled = false;
			}
		}
		
		if (BaseGame.gamecontrol.useMagnet == true)
		{
			BoxCollider collider = bar_magnetic_collider.GetComponent<BoxCollider>();
			if (_isset)
			{
				// When useMagnet is set, the collider width always includes the pet 20 stat at its
				// saved level, whichever pet is selected. When turning off in that mode, the
				// collider size is left as it was.
				float f_stat = DataManager.instance.Get_PetStat(20,SaveLoad.instance.pet_level[20]);
				collider.size = new Vector3(300f+f_stat,300f,1);
				collider.center = new Vector3(0,0,0);
			}
		}
		else
		{
			BoxCollider collider = bar_magnetic_collider.GetComponent<BoxCollider>();
			
			if (_isset)
			{
				if (BaseGame.GetSelect_pet() == 20 && SaveLoad.instance.pet_level[20] > 0)
				{
					float f_stat = DataManager.instance.Get_PetStat(20,SaveLoad.instance.pet_level[20]);
					collider.size = new Vector3(300f+f_stat,300f,1);
				}
				else
				{
					collider.size = new Vector3(300,300f,1);
				}
				collider.center = new Vector3(0,0,0);
			}
			else
			{
				// With a leveled pet 20, turning off narrows the collider to the pet stat alone
				// and switches the magnet straight back on. When the timer later expires, this
				// branch runs again, so that pet keeps a narrower magnet active.
				if (BaseGame.GetSelect_pet() == 20 && SaveLoad.instance.pet_level[20] > 0)
				{
					float f_stat = DataManager.instance.Get_PetStat(20,SaveLoad.instance.pet_level[20]);
					collider.size = new Vector3(f_stat,300f,1);
					iTweenExtensions.ScaleTo(bar_magnetic_effect[0], new Vector3(0.1f,0.1f,1.0f), 0.5f, 0.0f, EaseType.linear, LoopType.loop); 
					bar_magnetic_effect[0].renderer.enabled = true;
					bar_magnetic_collider.transform.collider.enabled = true;
					ismagnetic = true;
				}
				else
				{
					collider.size = new Vector3(300,300f,1);
				}
				collider.center = new Vector3(0,0,0);
			}
		}
	}
	
	void Update_Magnetic()
	{
		// 마그넷 시간 종료
		if(ismagnetic)
		{
			// Counts seconds of active magnet; exceeding the duration from Set_Magnetic turns it
			// off.
			bar_magnetic_count += Time.deltaTime;
			if(bar_magnetic_count > bar_magnetic_Maxcount)
			{
				Set_Magnetic(false);
			}
		}
	}
	
	public bool Get_Magnetic()
	{
		return ismagnetic;
	}

	// 바상태 설정
	public void Set_BarState(BAR_TYPE _type,BAR_STATE _state)
	{
		// 현재 상태 유지하려할때 
		if(_type == BAR_TYPE.CURRENT) _type = bar_type;
		if(_state == BAR_STATE.CURRENT) _state = bar_state;
		
		// 상태 변화 안함
		bar_retype = bar_type;
		bar_restate = bar_state;
		// Returning when nothing changed avoids restarting the clip, but it also means a repeated
		// call does not attach the death delegate again.
		if(bar_retype == _type && bar_restate == _state) return;
		
		bar_state = _state;
		bar_type = _type;

		switch(_type)
		{
		 // Playing a new clip clears any completion callback, so one left by the laser or alchemy
		 // clips cannot fire here. The GUNE type is stored but no clip is played for it.
		 case BAR_TYPE.NORMAL:
		 case BAR_TYPE.SMALL:
		 case BAR_TYPE.LARGE:
		 case BAR_TYPE.LONG:
			bar_anim.Play(Get_HeadAniName(_type,_state));
			bar_anim.animationCompleteDelegate = null;
			break;
		 case BAR_TYPE.DIE:
			bar_anim.Play(Get_HeadAniName(_type,_state));
			// The die clip's completion advances the death sequence through
			// dieAni_CompleteDelegate.
			bar_anim.animationCompleteDelegate = dieAni_CompleteDelegate;
			break;
		}
		
	}

	// Bar 자동이동
	void Update_AutoMove()
	{
		// 게임 진행 상황에 맞게
		if (BaseGame.game_state != GAME_STATE.GAME) { return; }
		if (BaseGame.boardcontrol.ballList == null) { return; }

		if (true == isAutomove)
		{
			// 메인 공 위치 추적으로 이동 함
			float _move_pos = BaseGame.boardcontrol.ballList[BaseGame.boardcontrol.ball_mainIndex].gameObject.transform.position.x;
			obj_player.position = new Vector3(_move_pos,obj_player.position.y,obj_player.position.z);
		}
	}

	// 공과 Bar 충돌
	void OnCollisionEnter(Collision enter)
	{
		float leftpos = 0f;
		float rightpos = 0f;
		
		foreach(ContactPoint contactpoint in enter.contacts)
		{
			if (contactpoint.otherCollider.tag == "ball_obj")// 공(Ball-Obj)과 충돌처리
			{
				// 각도 처리 관련
				float mod = contactpoint.point.x - transform.position.x; 
				switch(bar_type)
				{
					case  BAR_TYPE.LARGE:
						leftpos = 44f;
						rightpos = 48f;
						break;
					case  BAR_TYPE.SMALL:
						leftpos = 31f;
						rightpos = 35f;
						break;
					default:			
						leftpos = 37f;
						rightpos = 40f;
						break;
				}
				Vector3 ballvec = contactpoint.otherCollider.collider.attachedRigidbody.velocity;
				float x = 0f;
				// 2014.11.25 각도 설정 값 변경
				x = mod * 10;

				Vector3 vec = new Vector3(x,ballvec.y,ballvec.z);
				contactpoint.otherCollider.collider.attachedRigidbody.velocity = vec;
				
				// 2016.08.03 보드 패드 사운드
				if (mGameController.GetComponent<GameManager>().GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_GAME)
				{
					BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BALLPAD);
				}

				// 보드를 칠때마다 점수를 추가해준다.
				if (BaseGame.GetSelect_pet() == 12 && SaveLoad.instance.pet_level[12] > 0)
				{	
					float f_stat = DataManager.instance.Get_PetStat(12,SaveLoad.instance.pet_level[12]);
					Vector3 pos = new Vector3(bar_pet.transform.localPosition.x,bar_pet.transform.localPosition.y + 45,bar_pet.transform.localPosition.z - 100);
					AddScoreAni((int)f_stat,pos);
				}
			}
		}
	}
	
	public void Set_Dieani(bool _isView)
	{
		// The death display objects are looked up on first use only.
		if (obj_petdie == null)
		{
			obj_die_action = GameObject.Find("11_die_action");
			obj_petdie = GameObject.Find("01_die_petsprite");
			sprite_petdie = obj_petdie.GetComponent<tk2dSprite>();
		}

		// The sequence always starts at step 0; Complete_DieAni advances it, and Next_DieAni runs
		// the step.
		dieani_step = 0; // 시작시 설정
		if (_isView == true)
		{
			// 디바이스에 따라 다르게 보여짐.
			if(BaseGame.screenSize >16)
			{
				obj_die_action.transform.position = new Vector3(0,-130,obj_die_action.transform.position.z); //보여짐
			}
			else if (BaseGame.screenSize == 16)
			{
				obj_die_action.transform.position = new Vector3(0,0,obj_die_action.transform.position.z); //보여짐
			}
			else
			{
				obj_die_action.transform.position = new Vector3(0,0,obj_die_action.transform.position.z); //보여짐
			}
			sprite_petdie.SetSprite(Get_DieImageName());

			// Default start position of the death sprite, with different positions for characters
			// 0 and 7.
			obj_petdie.transform.localPosition = new Vector3(-210f,-367f,0);
			if(m_chr == 0)
			{
				obj_petdie.transform.localPosition = new Vector3(-190f,-397f,0);
			}
			else if(m_chr == 7)
			{
				obj_petdie.transform.localPosition = new Vector3(-130f,-300f,0);
			}

			// Character 6 first drops the death sprite in from y 1050 over 0.7 seconds and hides
			// the pet. Complete_Move then starts step 0, while the other characters start step 0
			// at once.
			if (m_chr == 6)
			{
				obj_petdie.transform.localPosition = new Vector3(bar_anim.transform.localPosition.x,-200,0);
				iTween.MoveFrom(obj_petdie, iTween.Hash("y",1050,"time",0.7f,"delay",0,"islocal",true,"easetype", iTween.EaseType.easeInBack,"oncomplete","Complete_Move","oncompletetarget",this.gameObject));
				MeshRenderer petRenderer = GameObject.Find("mover_pet").GetComponent<MeshRenderer>();
				petRenderer.enabled  = false;
			}
			else
			{
				Next_DieAni(dieani_step);
			}

		}
		else
		{
			// Hiding moves the display to x 1000 instead of disabling it.
			obj_die_action.transform.position = new Vector3(1000,0,obj_die_action.transform.position.z);// 안보여짐
		} // if
	}

	void Next_DieAni(int _index)
	{
		// The step comes from the dieani_step field and not from the argument. Step 0 plays the
		// die clip, whose completion leads to step 1. Step 1 moves the bar to the board end and
		// falls straight through to step 2. Step 2 tweens the sprite or, for character 6, ends at
		// once. Step 3 shows results.
		switch (dieani_step)
		{
		case 0:
			Set_BarState(BAR_TYPE.DIE, BAR_STATE.IDLE);
			BaseGame.sound.Play_OneShot(CM_SOUND.SFX_FAILSCREAM);
			break;
		case 1:
			transform.position = BoardControl.endPosition;// 보드끝으로 Bar 이동
			// 카메라 관련
			if (BaseGame.screenSize >16)
			{
				obj_die_action.transform.position = new Vector3(0,-130,obj_die_action.transform.position.z);
			}
			else if (BaseGame.screenSize == 16)
			{
				obj_die_action.transform.position = new Vector3(0,0,obj_die_action.transform.position.z);
			}
			else
			{
				obj_die_action.transform.position = new Vector3(0,0,obj_die_action.transform.position.z);
			}

			Complete_DieAni();
			break;
		case 2:
			if (m_chr == 6)
			{
				// 여기는 올라오지 않는다.				
				Complete_DieAni();
				sprite_petdie.renderer.enabled = false;
			}
			else
			{
				// 공 위치 이동
				sprite_petdie.SetSprite(Get_DieImageName());
				// After a 1-second delay, the death sprite slides 400 units down over 1.8 seconds,
				// and the tween's oncomplete runs step 3.
				iTween.MoveTo(obj_petdie, iTween.Hash("y",(obj_petdie.transform.localPosition.y-400),"time",1.8f,"delay",1.0f ,"easeType", "easeInOutCubic", "oncomplete", "Complete_DieAni", "oncompletetarget", this.gameObject));
			}
			break;
		case 3:
			BaseGame.gamecontrol.Change_GameState (GAME_STATE.GAMERESULT);
			break;
		}
	}
	
	/// <summary>
	/// Each call moves the death sequence forward one step and runs it.
	/// </summary>
	void Complete_DieAni()
	{
		dieani_step++;
		Next_DieAni(dieani_step);
	}
	
	void dieAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		if (m_chr == 6)
		{
			// Post-increment plays the clip for the state being left while advancing bar_state.
			// Starting from idle, the next three completions play suffixes 0, 1 and 2, leaving
			// bar_state at CURRENT, and the completion after that moves the death sequence on.
			if (bar_state < BAR_STATE.CURRENT)
			{
				bar_anim.Play(Get_HeadAniName(bar_type, bar_state++));
			}
			else
			{
				Complete_DieAni();
			}
		}
		else
		{
			Complete_DieAni();
		}
	
	}

	/// <summary>
	/// headDownTime is the remaining seconds of a head dip, and headDownFix is the dip distance in
	/// units.
	/// </summary>
	private float headDownTime = 0;
	private float headDownFix = 8;
	
	/// <summary>
	/// Moves the bar down and the second mover up by headDownFix and tells BaseTouch about the
	/// offset. It does nothing while a dip is running or during a bonus event, and CheckColl must
	/// run afterward to undo the offsets.
	/// </summary>
	void headBounceMotion()
	{
		if(headDownTime > 0f)
		{
			return;
		}
		if(BaseGame.boardcontrol.bisBonusEvent)
		{
			return;
		}
		//bar_head 베이스 중 차지 않게 하는 설정
		GameObject objTouch = GameObject.Find("BaseTouch");
		objTouch.SendMessage ("bar_head_coll", -headDownFix,SendMessageOptions.DontRequireReceiver);

		obj_player.localPosition = new Vector3(obj_player.localPosition.x,obj_player.localPosition.y - headDownFix,obj_player.localPosition.z);
		obj_player_other.localPosition = new Vector3(obj_player_other.localPosition.x,obj_player_other.localPosition.y + headDownFix,obj_player_other.localPosition.z);

		headDownTime = 0.2f;
	}
	
	void CheckColl()
	{
		if(headDownTime > 0f)
		{
			// When the 0.2-second dip runs out, the offsets are reversed and BaseTouch gets 0, so
			// the two movers return to where they started.
			headDownTime -= Time.deltaTime;
			if(headDownTime <= 0f)
			{
				GameObject objTouch = GameObject.Find("BaseTouch");
				objTouch.SendMessage ("bar_head_coll", +0f,SendMessageOptions.DontRequireReceiver);
				obj_player.localPosition = new Vector3(obj_player.localPosition.x,obj_player.localPosition.y + headDownFix,obj_player.localPosition.z);
				obj_player_other.localPosition = new Vector3(obj_player_other.localPosition.x,obj_player_other.localPosition.y - headDownFix,obj_player_other.localPosition.z);
			}
		}
	}

	// 안드로이드 일때 사용됨 - 2014.04.18
	void Complete_Move ()
	{
		if (m_chr == 6)
		{
			sprite_petdie.renderer.enabled = false;
			dieani_step = 0;
			Next_DieAni(dieani_step);
		}
	}

	// 몬스터 점수 얻기 설정
	void View_ColiderScore(int score,bool _isview,int _index,Vector3 _pos)
	{
		if(_isview)
		{
			// Showing a popup also adds the score to the game. It lasts 50 Update_ColiderScore
			// passes, which count only while the game is running and unpaused.
			BaseGame.gamecontrol.Set_PlusGameScore(score);
			scoreViewCount[_index] = 50; // 2초간
			// Color is a struct, so each mesh gets its own copy of the shared color; changing the
			// field later does not change a mesh that has already been set.
			addscore_textColor.a = 1.0f;
			addscore_textmesh[_index].color = addscore_textColor;
			
			addscore_textmesh[_index].text = "+ "+score;
			addscore_textmesh[_index].Commit();

			addscore_textmesh[_index].gameObject.transform.position = new Vector3(_pos.x,_pos.y,_pos.z);
		}
		else
		{
			addscore_textColor.a = 0.0f;
			addscore_textmesh[_index].color = addscore_textColor;
			addscore_textmesh[_index].Commit();
		}
	}
	
	/// <summary>
	/// Same as View_ColiderScore, except that it adds HP and shows the HP amount.
	/// </summary>
	void View_ColiderHp(int hp,bool _isview,int _index,Vector3 _pos)
	{
		if(_isview)
		{
			BaseGame.gamecontrol.Set_PlusHP(hp);
			scoreViewCount[_index] = 50; // 2초간
			addscore_textColor.a = 1.0f;
			addscore_textmesh[_index].color = addscore_textColor;
			
			addscore_textmesh[_index].text = "+ "+hp;
			addscore_textmesh[_index].Commit();
			
			addscore_textmesh[_index].gameObject.transform.position = new Vector3(_pos.x,_pos.y,_pos.z);
		}
		else
		{
			addscore_textColor.a = 0.0f;
			addscore_textmesh[_index].color = addscore_textColor;
			addscore_textmesh[_index].Commit();
		}
	}

	void Update_ColiderScore(bool isView)
	{
		// 게임 진행 상황에 맞게
		if (BaseGame.game_state != GAME_STATE.GAME) { return; }
		if(BaseGame.isPause) { return; }

		for(int i=0;i<scoreViewMaxIndex;i++)
		{
			if(scoreViewCount[i] > 0)
			{
				scoreViewCount[i] -= 1;
				
				if(scoreViewCount[i] <= 0)
				{
					View_ColiderScore(0,false,i,Vector3.zero);
					scoreViewCount[i] = 0;
				}
				else if(scoreViewCount[i] < 25)
				{
					addscore_textColor.a = ((float)scoreViewCount[i]*2)/100;
					addscore_textmesh[i].color = addscore_textColor;
					addscore_textmesh[i].Commit();
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing until Init_Bar has built the pool. Score and HP popups share scoreViewIndex and
	/// cycle through slots 0 to 8; after slot 8 the index becomes 9, which is over the limit, so it
	/// wraps to 0 and slot 9 is never picked here.
	/// </summary>
	public void AddScoreAni(int score,Vector3 pos)
	{
		if (addscore_textmesh != null)
		{
			View_ColiderScore(score,true,scoreViewIndex,pos);
			scoreViewIndex++;
			
			// 최대 갯수 넘으면 초기화
			if(scoreViewIndex > (scoreViewMaxIndex-1) -1) // 마지막칸은 초과보드 스코어가 사용
			{
				scoreViewIndex = 0;
			}
		}

	}
	
	public void AddHPAni(int addhp,Vector3 pos)
	{
		if (addscore_textmesh != null)
		{
			View_ColiderHp(addhp,true,scoreViewIndex,pos);
			scoreViewIndex++;

			// 최대 갯수 넘으면 초기화
			if(scoreViewIndex > (scoreViewMaxIndex-1) -1) // 마지막칸은 초과보드 스코어가 사용
			{
				scoreViewIndex = 0;
			}
		}

	}


	// ############################# 안드로이드 캐릭터 래이져 #############################
	void Update_AndroidLazer()
	{
		if ( m_chr != 6 ) { return; } // 안드로이드 캐릭터 아니면 제외 시킴(m_charno가 특징)
		if (BaseGame.game_state != GAME_STATE.GAME) { return; } 
		if(BaseGame.isPause) { return; }
	
		if(BaseGame.boardcontrol.bisBonusEvent) { return; } 
		// 보너스 보드에서는 제거
		if(BaseGame.boardcontrol.isBonusEffect) { return; }

		// The timer is paused, not reset, while the bar is GUNE.
		if (bar_type == BAR_TYPE.GUNE) {return;}

		bar_lazer_count += Time.deltaTime;
		if(bar_lazer_count > bar_lazer_Maxcount)
		{
			SetLazer();
			
			// 초기화
			bar_lazer_count = 0.0f;
			// After the first 5-second wait, the interval comes from DataManager for the
			// character's level.
			bar_lazer_Maxcount = DataManager.instance.GetlazerTime(SaveLoad.instance.chr_level[6]);
		}
	}
	
	
	public void SetLazer()
	{
		if (m_chr != 6)
		{
			return;
		}
		// A LONG bar plays the large laser clip, and any other type plays the normal one. The
		// event delegate fires the laser on the frame tagged "shot", and the completion delegate
		// restores the normal head.
		if (this.bar_type == BAR_TYPE.LONG)
		{
			this.bar_anim.Play("chr7_head_large_lazer");
		}else{
			this.bar_anim.Play("chr7_head_normal_lazer");
		}
		this.bar_anim.animationEventDelegate = LazerShot_EventDelegate;
		this.bar_anim.animationCompleteDelegate = LazerShot_CompleteDelegate;
	}
	
	void LazerShot_EventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		switch (frame.eventInfo)
		{
		case "shot":
			BaseGame.lazerscript.Set_ActiveLazer(true);
			break;
		default:
			break;
		}
	}
	
	void LazerShot_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		// 원상태 복귀
		bar_anim.Play(Get_HeadAniName(bar_type,bar_state));
		bar_anim.animationEventDelegate = null;
		bar_anim.animationCompleteDelegate = null;
		
		// 초기화
		bar_lazer_count = 0.0f;
	}



	void Update_PandaAlchemy()
	{
		if ( m_chr != 7 ) { return; } // 연금술사 캐릭터 아니면 제외 시킴
		if (BaseGame.game_state != GAME_STATE.GAME) { return; } 
		if(BaseGame.isPause) { return; }
	
		if(BaseGame.boardcontrol.bisBonusEvent) { return; } 
		// 보너스 보드에서는 제거
		if(BaseGame.boardcontrol.isBonusEffect) { return; } 
		
		// One timer serves both phases: while off, alchemy turns on after bar_Alchemy_Maxcount
		// seconds, and while on, it turns off after the default alchemy time.
		bar_Alchemy_count += Time.deltaTime;
		
		// ON 상황인지 확인
		if ( !BaseGame.boardcontrol.bisAlchemy )
		{
			// ON 상자아님 - OFF 상태
			if(bar_Alchemy_count > bar_Alchemy_Maxcount)
			{
				BaseGame.boardcontrol.bisAlchemy = true;
			
				// 초기화
				bar_Alchemy_count = 0.0f;
				bar_Alchemy_Maxcount = DataManager.instance.GetAlchemyTime(SaveLoad.instance.chr_level[7]);
				
				//연출
				if (bar_type == BAR_TYPE.LONG)
				{
					bar_anim.Play("chr8_head_large_change_0");
				}else{
					bar_anim.Play("chr8_head_normal_change_0");
				}
				bar_anim.animationEventDelegate = PandaChange_EventDelegate;
				bar_anim.animationCompleteDelegate = PandaChange_CompleteDelegate;
				
			}
		}
		else 
		{
			// ON 상태
			if(bar_Alchemy_count > DataManager.instance.GetDefaultAlchemyTime())
			{
				BaseGame.boardcontrol.bisAlchemy = false;
				// 초기화
				bar_Alchemy_count = 0.0f;
				
				// change_1 is the switch-off transition clip.
				if (bar_type == BAR_TYPE.LONG)
				{
					bar_anim.Play("chr8_head_large_change_1");
				}else{
					bar_anim.Play("chr8_head_normal_change_1");
				}
				bar_anim.animationEventDelegate = PandaChange_EventDelegate;
				bar_anim.animationCompleteDelegate = PandaChange_CompleteDelegate;
			}
		}
	}
	
	/// <summary>
	/// Forces alchemy on or off and plays the matching transition clip without resetting
	/// bar_Alchemy_count, so the automatic timer continues from its current value.
	/// </summary>
	public void SetAlchemy(bool flag) 
	{
		BaseGame.boardcontrol.bisAlchemy = flag;
		
		if (BaseGame.boardcontrol.bisAlchemy)
		{
			if (bar_type == BAR_TYPE.LONG)
			{
				bar_anim.Play("chr8_head_large_change_0");
			}else{
				bar_anim.Play("chr8_head_normal_change_0");
			}
		}else{
			if (bar_type == BAR_TYPE.LONG)
			{
				bar_anim.Play("chr8_head_large_change_1");
			}else{
				bar_anim.Play("chr8_head_normal_change_1");
			}
		}
		bar_anim.animationEventDelegate = PandaChange_EventDelegate;
		bar_anim.animationCompleteDelegate = PandaChange_CompleteDelegate;
	}
	
	void PandaChange_EventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
	}
	
	/// <summary>
	/// When a transition clip ends, the steady head clip is chosen by name, suffix 1 while alchemy
	/// is on and 0 while off, and the callbacks are cleared.
	/// </summary>
	void PandaChange_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		// 원상태 복귀
		if (BaseGame.boardcontrol.bisAlchemy)
		{
			if (bar_type == BAR_TYPE.LONG)
			{
				bar_anim.Play("chr8_head_large_1");
			}else{
				bar_anim.Play("chr8_head_normal_1");
			}
		}else{
			if (bar_type == BAR_TYPE.LONG)
			{
				bar_anim.Play("chr8_head_large_0");
			}
			else
			{
				this.bar_anim.Play("chr8_head_normal_0");
			}
		}
		bar_anim.animationEventDelegate = null;
		bar_anim.animationCompleteDelegate = null;
	}
}

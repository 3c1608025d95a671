using UnityEngine;

/// <summary>
/// The game's shared state: the scene's main scripts, which register themselves here, and the
/// values of the round in play.
/// </summary>
public class BaseGame
{
	public static SoundManager sound;
	public static BoardControl boardcontrol;
	public static GameControl gamecontrol;
	public static bar_script barscript;
	public static pet_moving_script petMove;
	public static pet_script petscript;
	public static warningwall_script warningwall;
	public static combopanel_script combopanelscript;
	public static effect_sprite effectsprite;
	public static lazer_script lazerscript;
	public static padgune_script padgunescript;
	public static menu_tip tipscript;
	public static Rank_panel rank_panel;
	public static menu_loading menuloading;

	public static GAME_STATE game_state = GAME_STATE.NULL;
	public static GAME_STATE regame_state = GAME_STATE.NULL;
	public static GAME_STATE game_next_state = GAME_STATE.NULL;

	public static bool isPause = false;
	public static bool useShild = false;
	public static bool inShildTime = false;
	public static bool bBlockBreak = true;
	public static bool isReview = false;
	public static float timeScale = 1f;

	// 0 : 없음, 1 ~ 4 : 미스테리 상자의 도우미
	public static int helper_number = 0;
	// 화면 세로/가로 비율 x 10 (16:9 = 17, 16:10 = 16, 4:3 = 13)
	public static int screenSize = 17;
	public static int paddle_Max = 5;
	public static int iShowTimeCount = 0;
	public static int iUseShowTimeItemCount = 0;
	public static int iPlayGameCountforAdmob = 0;
	public static int mMailCount = 0;

	private static int m_select_chr = 0;
	private static int m_select_pet = 0;
	private static int m_playwavelevel = 1;
	private static int m_loadmaplevel = 0;
	private static int m_playscore = 0;
	private static int m_playscorebonus = 0;
	private static int m_playgold = 0;
	private static float m_playtime = 0;
	private static int m_playblockbreak = 0;
	private static int m_playcombocount = 0;
	private static int m_playcombobonus = 0;
	private static int m_gune_count = 0;
	private static int m_fireball_count = 0;
	private static bool m_isplay_time = false;

	/// <summary>
	/// Runs at boot (GameManager.Awake): reads the screen and starts the sound manager.
	/// </summary>
	public static void Init()
	{
		screenSize = (int)(Screen.height * 10f / Screen.width);
		timeScale = 1f;
		isPause = false;
		game_state = GAME_STATE.NULL;

		if (sound == null)
		{
			GameObject obj = new GameObject("SoundManager");
			sound = obj.AddComponent<SoundManager>();
			Object.DontDestroyOnLoad(obj);
		}
	}

	public static int GetSelect_chr() { return m_select_chr; }
	public static void SetSelect_chr(int _chr) { m_select_chr = _chr; }
	public static int GetSelect_pet() { return m_select_pet; }
	public static void SetSelect_pet(int _pet) { m_select_pet = _pet; }

	public static int GetPlaywavelevel() { return m_playwavelevel; }
	public static void SetPlaywavelevel(int _level) { m_playwavelevel = _level; }
	public static void AddPlaywavelevel(int _level) { m_playwavelevel += _level; }

	public static int GetLoadmaplevel() { return m_loadmaplevel; }
	public static void SetLoadmaplevel(int _level) { m_loadmaplevel = _level; }
	public static void AddLoadmaplevel(int _level) { m_loadmaplevel += _level; }

	public static int GetPlayScore() { return m_playscore; }
	public static void SetPlayScore(int _score) { m_playscore = _score; }
	public static void AddPlayScore(int _score) { m_playscore += _score; }
	public static int GetPlayScoreBonus() { return m_playscorebonus; }
	public static void SetPlayScoreBonus(int _bonus) { m_playscorebonus = _bonus; }

	public static int GetPlayGold() { return m_playgold; }
	public static void SetPlayGold(int _gold) { m_playgold = _gold; }
	public static void AddPlayGold(int _gold) { m_playgold += _gold; }

	public static float GetPlayTime() { return m_playtime; }
	public static void SetPlayTime(int _time) { m_playtime = _time; }
	public static void AddPlayTime(int _time) { m_playtime += _time; }

	public static int GetPlayBlockBreak() { return m_playblockbreak; }
	public static void SetPlayBlockBreak(int _count) { m_playblockbreak = _count; }
	public static void AddPlayBlockBreak(int _count) { m_playblockbreak += _count; }

	public static void SetPlaycomboCount(int _count) { m_playcombocount = _count; }
	public static void AddPlaycomboCount(int _count) { m_playcombocount += _count; }
	public static void SetPlaycomboBonus(int _bonus) { m_playcombobonus = _bonus; }
	public static void AddPlaycomboBonus(int _bonus) { m_playcombobonus += _bonus; }

	public static int Getgune_count() { return m_gune_count; }
	public static void Setgune_count(int _count) { m_gune_count = _count; }
	public static int GetFireball_count() { return m_fireball_count; }
	public static void SetFireball_count(int _count) { m_fireball_count = _count; }

	public static bool GetISplay_time() { return m_isplay_time; }
	public static void SetISplay_time(bool _isplay) { m_isplay_time = _isplay; }
}

// 게임 상태
public enum GAME_STATE
{
	/// <summary>
	/// Values follow declaration order from 0 up to GAMERESULT at 10, so inserting a state
	/// renumbers every state after it.
	/// </summary>
	NULL = 0,
	RETRY,
	SET_STAGE,
	VIEW_STAGEINFO,
	READY,
	CONTINUE,
	USE_REVIVAL_ITEM,
	GAME,
	PLAY,
	GAMEEND,
	GAMERESULT
};

// 블록 종류 (맵 데이터 값, 0 은 빈칸)
public enum BLOCK_KIND
{
	NOBREAK = 1,
	HIDDEN = 2,
	BLUE = 3,
	RED = 4,
	ONEBLOCK = 5,
	TWOBLOCK = 6
};

// 아이템 종류 (맵 데이터 값)
public enum ITEM_KIND
{
	NULL = 0,
	/// <summary>
	/// These numbers are fixed by the map data, not by name order: BONUS_5 is 7, while BONUS_1 to
	/// BONUS_4 are 12 to 15 and BONUS_6 to BONUS_8 are 17 to 19.
	/// </summary>
	FIRE = 1,
	GUNE = 2,
	MAGNETIC = 3,
	MULTY = 4,
	LARGE = 5,
	SMALL = 6,
	BONUS_5 = 7,
	HAMMER = 8,
	COIN = 9,
	HEART_SMALL = 10,
	HEART_BIG = 11,
	BONUS_1 = 12,
	BONUS_2 = 13,
	BONUS_3 = 14,
	BONUS_4 = 15,
	SPEED = 16,
	BONUS_6 = 17,
	BONUS_7 = 18,
	BONUS_8 = 19,
	COIN_DIA = 20,
	SHILD = 21
};

public enum TILE_STATE
{
	IDLE = 0,
	ANI = 1
};

public enum TILE_SPEED_STATE
{
	STOP = 0,
	NORMAL,
	FAST
};

public enum BALL_STATE
{
	NORMAL = 0,
	FIRE
};

public enum ADDBALL_TYPE
{
	ITEM = 0,
	BALL
};

public enum EFFECT_BLOCK
{
	/// <summary>
	/// NULL is -1 so that NORMAL keeps 0 and BONUS, GUNE and LAGER follow as 1, 2 and 3.
	/// </summary>
	NULL = -1,
	NORMAL = 0,
	BONUS,
	GUNE,
	LAGER
};

public enum BONUS_EFFECT
{
	NULL = 0,
	START,
	SHOWTIME_IN,
	SHOWTIME_OUT,
	BOMB,
	ANI1,
	ANI2,
	ANI3,
	ANI4,
	COMPLETE
};

// 곰 상태 (START1, START2, GUNE 순서 유지)
public enum GUNE_STATE
{
	NORMAL = 0,
	/// <summary>
	/// Shares 0 with NORMAL, so the two names compare equal and START1 becomes 1.
	/// </summary>
	NULL = 0,
	START1,
	START2,
	GUNE,
	GUNE_FEVER,
	END
};

public enum READY_STATE
{
	INIT = 0,
	MOVE1,
	MOVE2,
	ANI,
	COMPLETE
};

public enum CHARACTER
{
	CHR_001 = 0,
	CHR_002,
	CHR_003,
	CHR_004,
	CHR_005,
	CHR_006,
	CHR_007,
	CHR_008
};

public enum CHR_KIND
{
	/// <summary>
	/// Values skip 5 and 7 to 13, and MAX is 14 rather than one past ANDROID.
	/// </summary>
	MALE0 = 0,
	GHOST = 1,
	ROBOT = 2,
	BEE = 3,
	FAIRY = 4,
	ANDROID = 6,
	MAX = 14
};

public enum CM_CHR
{
	/// <summary>
	/// Each value is the hero number minus one; hero_5 and hero_7 have no name, which leaves 4 and
	/// 6 unnamed.
	/// </summary>
	hero_1 = 0,
	hero_2 = 1,
	hero_3 = 2,
	hero_4 = 3,
	hero_6 = 5,
	hero_8 = 7
};

public enum CM_PET
{
	/// <summary>
	/// Each value equals the pet number in its name.
	/// </summary>
	pet_1 = 1,
	pet_4 = 4,
	pet_5 = 5,
	pet_6 = 6,
	pet_12 = 12
};

// 펫 번호 (0 ~ 20)
public enum SHOP_PET
{
	PET_MAGNET = 3,
	MAX = 21
};

// 게임 도우미 펫
public enum PET_KIND
{
	NULL = 0,
	CHICK,
	MOLE,
	RABBIT,
	BIRD
};

public enum HATCH_TYPE
{
	PET_R = 0,
	PET_RS,
	PET_SSP,
	PET_RANDOM
};

// 상점 아이템 (SaveLoad.shopitem_buy 인덱스)
public enum SHOP_ITEM
{
	ITEM_HEART = 0,
	ITEM_INCHWORM,
	ITEM_STAR,
	ITEM_FIRE,
	ITEM_MYSTERY,
	ITEM_SHOWTIME,
	ITEM_REVIVAL,
	/// <summary>
	/// ITEM_NULL is 7, one past the last item, so it also gives the count of the items before it.
	/// </summary>
	ITEM_NULL
};

public enum CM_SHOPITEM
{
	SHOP_ITEM_2 = 2
};

public enum MENU_SKILL
{
	NULL = 0,
	STRENGTH,
	STAMINA,
	HUNTER,
	LUCKY,
	EXP,
	MAGNETIC,
	COIN,
	REVIVAL,
	ADDBONUS,
	LAZER,
	LEVELBONUS,
	BLOCK
};

// SaveLoad.menuitem_buy 값, 0 은 빈 슬롯
public enum MENU_ITEM
{
	MULTY = 1,
	FIRE,
	GUNE,
	MAGNETIC
};

public enum MENU_STATE
{
	NULL = 0,
	GAME
};

public enum MENU_STEP
{
	NULL = 0,
	TITLE_MODE,
	TITLE_HELP,
	MODE_TITLE,
	MODE_STAGE,
	HELP_TITLE,
	STAGE_GAME,
	STAGE_MODE,
	GAME_TITLE
};

public enum MODE_RANK
{
	NATIONAL = 0,
	WORLD,
	FACEBOOK
};

public enum SHOPTAB_TYPE
{
	_NONE = 0,
	_RUBY,
	_GOLD,
	_PADDLE
};

public enum POPUP_TYPE
{
	EMPTY_GOLD = 0,
	EMPTY_RUBY,
	SUCCESS_GOLD,
	SUCCESS_RUBY,
	SUCCESS_PAD,
	SUCCESS_CHAR,
	FAILED_GOLD,
	FAILED_RUBY,
	FAILED_PAD,
	FAILED_CHAR,
	CANCEL_RUBY
};

// 사운드 (29 ~ 32 콤보, 40 ~ 50 블록 깨짐)
public enum CM_SOUND
{
	/// <summary>
	/// Values count up from 0 to SFX_STARTBUTTON at 28 in declaration order, so a name inserted
	/// here moves every sound after it.
	/// </summary>
	SOUND_SELECT = 0,
	SOUND_ITEMSELECT,
	SOUND_ITEMBUY,
	SOUND_COIN,
	SOUND_LEVELUP,
	SOUND_READY,
	SOUND_START,
	SOUND_RESULT,
	SOUND_SHOWTIME,
	SOUND_TREASUREBOX,
	SOUND_WARNING,
	SOUND_WAVECLEAR1,
	SOUDN_DIE,
	MUSIC_GAME,
	MUSIC_GAMEOVER,
	SFX_BALLPAD,
	SFX_BEAR,
	SFX_BEAR2,
	SFX_BEARGUNE,
	SFX_BEARGUNE2,
	SFX_CHR7_LAZER,
	SFX_FAILSCREAM,
	SFX_INCHWORM,
	SFX_ITEM_FIRE,
	SFX_ITEM_GUNE,
	SFX_ITEM_HAMMER,
	SFX_ITEM_LONGPAD,
	SFX_ITEM_SHORTPAD,
	SFX_STARTBUTTON
};

// 공 발사 레이어
public static class ShotType
{
	public const int READY = 0;
}

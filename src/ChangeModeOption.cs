/// <summary>
/// A mode change request, sent to GameManager with SendMessage("ChangeMode").
/// </summary>
public class ChangeModeOption
{
	public enum MAIN_MODE
	{
		NULL = 0,
		MODE_LOGIN,
		MODE_TITLE,
		MODE_RESET,
		MODE_GAME
	};

	public enum SUB_MODE
	{
		NULL = 0,
		SUBMODE_MAINMENU,
		SUBMODE_RUBY_PANNEL,
		SUBMODE_GOLD_PANNEL,
		SUBMODE_TREASURE_PANNEL,
		SUBMODE_PAD_PANNEL,
		SUBMODE_CHARACTER_PANNEL,
		SUBMODE_PET_PANNEL,
		SUBMODE_GAMEITEM_PANNEL,
		SUBMODE_OPTION_PANNEL,
		SUBMODE_INVITE_PANNEL
	};

	public MAIN_MODE mMainMode;
	public SUB_MODE mSubMode;

	public ChangeModeOption(MAIN_MODE mainMode, SUB_MODE subMode)
	{
		mMainMode = mainMode;
		mSubMode = subMode;
	}
}

/*
 * Drives the game's screen flow as a two-level state machine: a main mode (login, title or game)
 * and a sub mode (main menu, shop tabs, option, treasure, invite, character, pet or item panels).
 * Public setters and ChangeMode only write the requested mode fields. Each frame, Update compares
 * those requests with the current modes, destroys objects of the views being left, instantiates
 * prefabs from Resources and raises mbNeedInitialize. On the next Update, Initialize finds the new
 * objects by tag, name or stored reference and calls their setup methods, and only then is the
 * current sub mode copied from the request. The remaining helpers open panels directly, trigger
 * saves through SaveLoad or spawn gift pop-ups.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Resource paths passed to Resources.Load, relative to a Resources folder and without
	/// extension. Update and the panel helpers instantiate from these strings, so renaming an asset
	/// means changing the matching constant.
	/// </summary>
	private const string TOP_PANNEL_PREFAB = "prefabs/100_Top_Panel";
	private const string LOGIN_PREFAB = "prefabs/000_Login_Panel";
	private const string TITLE_PREFAB = "prefabs/001_Title_Panel";
	private const string GAME_PREFAB = "prefabs/200_Game_Panel";
	private const string GAME_PAUSE_PANEL = "prefabs/203_Pause_Panel";
	private const string GAME_RESULT_PANEL = "prefabs/205_Result_Panel";
	private const string GAME_LEVELUP_PANEL = "prefabs/206_Levelup_Panel";
	private const string GAME_STARTANI_GO = "prefabs/game_startani_go";
	private const string GAME_STARTANI_READY = "prefabs/game_startani_ready";
	private const string GAME_CONTROL = "prefabs/GameControl";
	private const string GAME_EFFECT_MANAGER = "prefabs/GameEffect_Manager";
	private const string MAINMENU_PREFAB = "Prefabs/002_Main_Panel";
	/// <summary>
	/// The ruby, gold and paddle shops share one prefab path, so a single ShopWindow instance
	/// serves all three. Whichever of those sub modes comes first creates it, and later ones only
	/// switch its tab.
	/// </summary>
	private const string RUBY_PANNEL_PREFAB = "prefabs/NewUI/window_shop";
	private const string GOLD_PANNEL_PREFAB = "prefabs/NewUI/window_shop";
	private const string POPUP_INFO_PREFAB = "prefabs/011_Popup_Panel";
	private const string OPTION_PANNEL_PREFAB = "prefabs/007_Option_Panel";
	private const string TREASURE_PANNEL_PREFAB = "prefabs/016_Treasure_Panel";
	private const string PAD_PANNEL_PREFAB = "prefabs/NewUI/window_shop";
	private const string INVITE_PANNEL_PREFAB = "prefabs/017_Invite_Panel";
	private const string CHARACTER_PANNEL_PREFAB = "prefabs/004_Charcter_Panel";
	private const string PET_PANNEL_PREFAB = "prefabs/014_Pet_Panel";
	private const string GAMEITEM_PANNEL_PREFAB = "prefabs/018_Item_Panel";
	private const string LOADING_PANNEL_PREFAB = "prefabs/009_Loading_Panel";
	private const string NOPADDLE_PANNEL_PREFAB = "prefabs/013_NoPaddle_Panel";
	
	/// <summary>
	/// Root object of the current main mode: the login, title or game panel. Update destroys it
	/// whenever the main mode changes and replaces it with the next mode's prefab.
	/// </summary>
	private GameObject mMainMenu;
	/// <summary>
	/// Panel of the current option, treasure, invite, character or pet sub mode. It is replaced on
	/// every sub mode change, so only one exists at a time.
	/// </summary>
	private GameObject mSubMenu;
	private GameObject mTopPannel;
	private GameObject mPopupInfo;
	private GameObject mHelpPopup;
	private GameObject mGameStartAniGo;
	private GameObject mGameStartAniReady;
	private GameObject mGameEffectManager;
	private GameObject mGameControl;
	private GameObject mGamePause;
	private GameObject mGameTip;
	private GameObject mGameResult;
	private GameObject mGameLevelUp;
	private GameObject mLoading;
	private GameObject mNoPaddlePanel;
	private GameObject mLogin;
	/// <summary>
	/// Main menu panel, kept apart from mMainMenu so it survives sub mode changes. It is created
	/// lazily for SUBMODE_MAINMENU and destroyed on entering game mode or by ReloadMainMenu.
	/// </summary>
	private GameObject mMenuMain;
	/// <summary>
	/// Shared shop window for the ruby, gold and paddle tabs. This class creates it once on demand
	/// and never destroys it, so it persists across mode changes.
	/// </summary>
	private GameObject mShop_ruby_gold_paddle;
	private GameObject mItem;
	/// <summary>
	/// Callers write only the mChange fields, and Update moves them into mMainMode and mSubMode
	/// once a switch is done. The main mode starts at NULL and the requested one at MODE_LOGIN, so
	/// the first Update sees a difference and creates the login panel. Both sub modes start at
	/// NULL, so no sub panel is made then.
	/// </summary>
	private ChangeModeOption.MAIN_MODE mMainMode = ChangeModeOption.MAIN_MODE.NULL;
	private ChangeModeOption.SUB_MODE mSubMode = ChangeModeOption.SUB_MODE.NULL;
	private ChangeModeOption.MAIN_MODE mChangeMainMode = ChangeModeOption.MAIN_MODE.MODE_LOGIN;
	private ChangeModeOption.SUB_MODE mChangeSubMode = ChangeModeOption.SUB_MODE.NULL;
	/// <summary>
	/// Set by Update after it instantiates prefabs for a new mode; on the next Update, Initialize
	/// wires those objects up and the flag is cleared. The one-frame gap lets objects passed to
	/// Destroy disappear before the tag and name lookups run.
	/// </summary>
	private bool mbNeedInitialize;
	
	/// <summary>
	/// Raised by initCheck and lowered by Undo; nothing else in this class changes it.
	/// </summary>
	public bool isInit;
	private void initCheck() {
		isInit = true;
	}
	
	void Undo()
	{
		isInit = false;
	}
	
	public UIFont rankingFont;
	
	void Awake()
	{
		// Caps the frame rate at 60. BaseGame.Init runs in Awake so the BaseGame state that
		// Initialize reads is ready before the first Update.
		Application.targetFrameRate = 60;
 
		BaseGame.Init();
	}
	
	void Start()
	{
	}
	
	void onTokens(string accessToken, string refreshToken)
	{
	}

	void onInitComplete()
	{
	}

	/// <summary>
	/// The authorization result is not read; the method always saves. onSaveData is cleared first,
	/// dropping any callback stored there, as the main menu setup also does before saving.
	/// </summary>
	void onAuthorized(bool _authorized)
	{
			netManager.Instance.onSaveData = null;
			SaveLoad.instance.Save_Data();
	}

	public ChangeModeOption.MAIN_MODE GetCurMainMode()
	{
		return mMainMode;
	}
	public ChangeModeOption.SUB_MODE GetCurSubMode()
	{
		return mSubMode;
	}
	
	/// <summary>
	/// Records the requested modes only; nothing is created or destroyed until the next Update
	/// compares them with the current modes.
	/// </summary>
	private void ChangeMode(ChangeModeOption opt)
	{
		ChangeMode(opt.mMainMode, opt.mSubMode);
	}
	
	private void ChangeMode(ChangeModeOption.MAIN_MODE mainMode, ChangeModeOption.SUB_MODE subMode)
	{
		mChangeMainMode = mainMode;
		mChangeSubMode = subMode;
	}
	
	/// <summary>
	/// Outside title mode the sub mode is left alone, and only an existing shop window is switched
	/// to the ruby tab. In title mode the open shop is switched at once. Update then processes
	/// SUBMODE_RUBY_PANNEL, creating the shop if needed, and Initialize shows the ruby tab again.
	/// </summary>
	public void Set_Ruby()
	{
		if(mMainMode == ChangeModeOption.MAIN_MODE.MODE_TITLE)
		{
			mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_RUBY_PANNEL;
		}
		if(mShop_ruby_gold_paddle != null)
		{
			mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._RUBY);
		}
	}
	
	/// <summary>
	/// Same flow as Set_Ruby, with the gold tab and SUBMODE_GOLD_PANNEL.
	/// </summary>
	public void Set_Gold()
	{
		if(mMainMode == ChangeModeOption.MAIN_MODE.MODE_TITLE) 
		{
			mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_GOLD_PANNEL;
		}
		if(mShop_ruby_gold_paddle != null) 
		{
			mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._GOLD);
		}
	}
	
	/// <summary>
	/// If the main menu is already the current sub mode, this request causes no change in Update.
	/// </summary>
	private void Set_MainMenu()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU;
	}
	
	/// <summary>
	/// Bypasses the mode machine: the option panel is instantiated under the object tagged
	/// GAME_MAIN and is not stored, so Update never destroys it. It is placed at z -110 in that
	/// parent's space.
	/// </summary>
	public void Set_Option()
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(OPTION_PANNEL_PREFAB));	
		go.transform.parent = GameObject.FindWithTag("GAME_MAIN").transform;
		go.transform.localPosition = new Vector3(0, 0, -110);	
	}
	
	public void Set_Treasure()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_TREASURE_PANNEL;
	}
	
	/// <summary>
	/// Unlike Set_Ruby and Set_Gold, this requests the paddle sub mode in any main mode.
	/// </summary>
	public void Show_Pad()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_PAD_PANNEL;
		if(mShop_ruby_gold_paddle != null)
		{
			mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._PADDLE);
		}
	}
	
	private void Set_Invite()
	{
	}
	
	/// <summary>
	/// Set_Chracter, Set_Pet and Set_GameItem only request a sub mode. Update creates the panel,
	/// and on the next frame Initialize calls its Init and show methods.
	/// </summary>
	public void Set_Chracter()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_CHARACTER_PANNEL;
	}
	
	public void Set_Pet()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_PET_PANNEL;
	}
	
	public void Set_GameItem()
	{
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_GAMEITEM_PANNEL;
	}

	/// <summary>
	/// Reuses an existing loading panel, resets it with Init_Value and points its next step at
	/// MENU_STATE.GAME.
	/// </summary>
	private void ShowLoadingPannel()
	{
		if(mLoading == null) mLoading = (GameObject)Instantiate(Resources.Load(LOADING_PANNEL_PREFAB));
		mLoading.GetComponent<menu_loading>().Init_Value();
		mLoading.GetComponent<menu_loading>().Set_NextStep(MENU_STATE.GAME);
	}
	
	/// <summary>
	/// Creates the no-paddle panel if missing, then finds it by the NO_PADDLE_PANEL tag and calls
	/// Show_NoPaddle on it by message.
	/// </summary>
	private void Show_NoPaddle()
	{
		if(mNoPaddlePanel == null) mNoPaddlePanel = (GameObject)Instantiate(Resources.Load(NOPADDLE_PANNEL_PREFAB));
		GameObject.FindGameObjectWithTag("NO_PADDLE_PANEL").SendMessage("Show_NoPaddle");
	}
	
	/// <summary>
	/// Runs one frame after Update created a mode's prefabs. The first switch reads mMainMode,
	/// which is already updated. The second reads mChangeSubMode, because mSubMode is only copied
	/// from it after this returns.
	/// </summary>
	private void Initialize()
	{
		switch(mMainMode)
		{
			case ChangeModeOption.MAIN_MODE.MODE_LOGIN:
				// With no sub mode the login panel sits at the origin; with one it is pushed back
				// to z 3.
				if(mSubMode == ChangeModeOption.SUB_MODE.NULL)
				{
					GameObject.FindGameObjectWithTag("LOGIN_PANEL").transform.position = Vector3.zero;
				}
				else
				{
					GameObject.FindGameObjectWithTag("LOGIN_PANEL").transform.position = new Vector3(0, 0, 3);
				}
				break;
			    
			case ChangeModeOption.MAIN_MODE.MODE_TITLE:
					// Unloads assets no longer referenced, such as those of panels destroyed on
					// the previous frame, then forces a garbage collection.
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					 // Found by the name Unity gives an instantiated copy of TITLE_PREFAB, so this
					 // lookup depends on that prefab's name.
					 GameObject.Find("001_Title_Panel(Clone)").GetComponent<title_script>().Init();
				// Same placement rule as the login panel.
				if(mSubMode == ChangeModeOption.SUB_MODE.NULL)
				{
					GameObject.FindGameObjectWithTag("TITLE_PANEL").transform.position = Vector3.zero;
				}
				else
				{
					GameObject.FindGameObjectWithTag("TITLE_PANEL").transform.position = new Vector3(0, 0, 3);
				}
				break;
				
			case ChangeModeOption.MAIN_MODE.MODE_GAME:
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				// Sets up gameplay in sequence: top panel, bonus item purchase and reset, sound,
				// panel placement, combo panel, board, game control, stage state, then the result
				// panel.
				mTopPannel.GetComponent<menu_top>().Init_SetTop();

				Util_Game.Buy_MenuItemAuto();		// 메뉴에서 선택한 보너스 아이템 자동구매
				Util_Game.Reset_MenuItem();
				BaseGame.sound.Awkeup_Load();
				BaseGame.sound.Stop_Music();
				Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_PANEL").name, true);		// 에디터에서 하이라키 이름을 바꾸다보면 태그검색이 제대로 작동하지 않아 오브젝트의 이름을 넘긴다.
				// Screens with screenSize 13 or below get the game panel stretched to 1.12 on x,
				// with y and z left at 1.
				if(BaseGame.screenSize <= 13)	GameObject.FindGameObjectWithTag("GAME_PANEL").transform.localScale = new Vector3(1.12f, 1, 1);
				// Moves the top panel to y 500 in its parent space during play.
				if(mTopPannel != null) mTopPannel.transform.localPosition = new Vector3(0, 500, 0);
				//콤보 패널이 여기에 가서 위치해야 오류가 안생김.
				BaseGame.combopanelscript.Init_Combopanel();
				
				GameObject.Find("00_game_background").SendMessage("Init_BackGround");
				tk2dButton item_button = GameObject.Find("20_item_button").GetComponent<tk2dButton>();
				// The item button starts each game disabled.
				item_button.enabled = false;
				BaseGame.SetPlaycomboBonus(0);
				BaseGame.SetPlaycomboCount(0);
				// The count is reset only when it is non-zero, so it is 0 either way after this.
				if(BaseGame.Getgune_count() != 0)
					BaseGame.Setgune_count(0);
				
				BoardControl boardControl = GameObject.Find("BoardControl").GetComponent<BoardControl>();
				boardControl.Local_Start();
					
				BaseGame.boardcontrol.Init_BonusItem();
				
				// Init and Local_Start run on the GameControl instance created in Update, then the
				// shared BaseGame.gamecontrol is switched to SET_STAGE.
				mGameControl.GetComponent<GameControl>().Init();
				mGameControl.GetComponent<GameControl>().Local_Start();
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.SET_STAGE);
				mGameResult.GetComponent<game_result>().Init();
				// Points the pause button at the newly created GameControl object.
				GameObject.Find("04_pause_button").GetComponent<tk2dButton>().targetObject = mGameControl;
				// Clears any loading panel still referenced at the end of game setup.
				if(mLoading != null)
				{
					Destroy(mLoading);
					mLoading = null;
				}
			break;
		}

		// The shop cases show a tab on the shared shop window; the panel cases call Init and then
		// the panel's show method.
		switch(mChangeSubMode)
		{
			case ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU:
				mTopPannel.GetComponent<menu_top>().Init_SetTop();
                Util.Move_Panel(mMenuMain, true);
                mMenuMain.GetComponent<menu_main>().Init();
				mMenuMain.GetComponent<menu_main>().Set_MainMenu();
				mMenuMain.GetComponent<menu_main>().SetTarget(this.gameObject);

				// The title back button is re-enabled whenever the main menu is set up.
				GameObject.Find("00_title_back").GetComponent<tk2dButton>().enabled = true;
				// firsthelp goes from 0 to 1 the first time the main menu is set up and is saved
				// at once, so this block runs only while the saved value is still 0.
				if(SaveLoad.instance.firsthelp == 0)
				{
					SaveLoad.instance.firsthelp = 1;
					netManager.Instance.onSaveData = null;
					SaveLoad.instance.Save_Data();
				}
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_RUBY_PANNEL:
				mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._RUBY);
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_GOLD_PANNEL:
				mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._GOLD);
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_OPTION_PANNEL:
				mSubMenu.GetComponent<menu_option>().Init();
				mSubMenu.GetComponent<menu_option>().Set_Option();
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_TREASURE_PANNEL:
				mSubMenu.GetComponent<menu_treasure>().Init();
				mSubMenu.GetComponent<menu_treasure>().Show_Treasure();
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_PAD_PANNEL:
				mShop_ruby_gold_paddle.GetComponent<ShopWindow>().Show(true, SHOPTAB_TYPE._PADDLE);
			break;
			
			case ChangeModeOption.SUB_MODE.SUBMODE_CHARACTER_PANNEL:
				mSubMenu.GetComponent<shop_chr>().Init();
				mSubMenu.GetComponent<shop_chr>().Show_ShopChr();
			break;

			case ChangeModeOption.SUB_MODE.SUBMODE_PET_PANNEL:
				mSubMenu.GetComponent<shop_pet>().Init();
				mSubMenu.GetComponent<shop_pet>().Show_ShopPet();
				break;
			case ChangeModeOption.SUB_MODE.SUBMODE_GAMEITEM_PANNEL:
				// The item view initializes the no-paddle and item panels that Update created for
				// this sub mode.
				mNoPaddlePanel.GetComponent<menu_nopaddle>().Init();
				mItem.GetComponent<menu_item>().Init();
				mItem.GetComponent<menu_item>().Show_GameItem();
				break;
		}
	}
	
	/// <summary>
	/// Forces a fresh main menu. The rank list is hidden and the sub panel destroyed. Setting
	/// mSubMode to NULL and the request to SUBMODE_MAINMENU makes the next Update see a change,
	/// find mMenuMain null and instantiate a new MAINMENU_PREFAB.
	/// </summary>
	public void ReloadMainMenu()
	{
		Destroy(mSubMenu);
		mSubMenu = null;
		GameObject rankList = GameObject.Find("02_main_rank_list");
		if(rankList != null) rankList.SetActive(false);
		
		mSubMode = ChangeModeOption.SUB_MODE.NULL;
		mChangeSubMode = ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU;
		
		Destroy(mMenuMain);
		mMenuMain = null;
	}

	/// <summary>
	/// Runs three steps each frame: pending initialization, then the main mode switch, then the sub
	/// mode switch. Example: Set_Pet in frame N makes step three destroy the old sub panel and
	/// create the pet panel. In frame N+1, step one runs Initialize, which calls shop_pet Init and
	/// Show_ShopPet. mSubMode then becomes SUBMODE_PET_PANNEL, so step three sees no difference.
	/// </summary>
	void Update()
	{
		if (mbNeedInitialize)
		{
			Initialize();
			// Copied only after Initialize, which still reads mChangeSubMode.
			mSubMode = mChangeSubMode;
			mbNeedInitialize = false;
		}
		if(mChangeMainMode.CompareTo(mMainMode) != 0)
        {
			if (mMainMenu != null)
			{
					// Leaving game mode clears board data before the game panel is destroyed.
					if (mMainMode == ChangeModeOption.MAIN_MODE.MODE_GAME)
					{
						GameObject.Find("BoardControl").GetComponent<BoardControl>().Clear_Data();	// 보스일때 보드컨트롤에 noneground가 null일때가 있음.
					}
				Destroy(mMainMenu);
				mMainMenu = null;
			}
			// Updated before the new prefabs are made, so a sub mode switch later in the same
			// frame already sees the new main mode.
			mMainMode = mChangeMainMode;
			switch(mChangeMainMode)
			{
				case ChangeModeOption.MAIN_MODE.MODE_LOGIN:
					mMainMenu = (GameObject)Instantiate(Resources.Load(LOGIN_PREFAB));
					mChangeMainMode = ChangeModeOption.MAIN_MODE.MODE_LOGIN;		// 로그인시 메인모드 충돌 방지
					mMainMode = ChangeModeOption.MAIN_MODE.MODE_LOGIN;
					mbNeedInitialize = true;
				break;

				// MODE_RESET is handled as MODE_TITLE. Both fields are rewritten to TITLE so the
				// next comparison finds no difference; otherwise the title would be rebuilt every
				// frame.
				case ChangeModeOption.MAIN_MODE.MODE_RESET:
				case ChangeModeOption.MAIN_MODE.MODE_TITLE:
					mChangeMainMode = ChangeModeOption.MAIN_MODE.MODE_TITLE;		// MODE_RESET = MODE_TITLE
					mMainMode = ChangeModeOption.MAIN_MODE.MODE_TITLE;
					// Tears down every gameplay object and the top panel before the title panel is
					// created. The shop window and main menu are not touched here.
					if(mGameTip != null)
					{
						Destroy(mGameTip);
						mGameTip = null;
					}
					if(mGamePause != null)
					{
						Destroy(mGamePause);
						mGamePause = null;
					}
					if(mGameResult != null)
					{
						Destroy(mGameResult);
						mGameResult = null;
					}
					if(mGameLevelUp != null)
					{
						Destroy(mGameLevelUp);
						mGameLevelUp = null;
					}
					if(mGameStartAniGo != null)
					{
						Destroy(mGameStartAniGo);
						mGameStartAniGo = null;
					}
					if(mGameStartAniReady != null)
					{
						Destroy(mGameStartAniReady);
						mGameStartAniReady = null;
					}
					if(mGameControl != null)
					{
						Destroy(mGameControl);
						mGameControl = null;
					}
					if(mGameEffectManager != null)
					{
						Destroy(mGameEffectManager);
						mGameEffectManager = null;
					}
					if(mTopPannel != null)
					{
						Destroy(mTopPannel);
						mTopPannel = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					mMainMenu = (GameObject)Instantiate(Resources.Load(TITLE_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.MAIN_MODE.MODE_GAME:
					// Removes menu-only objects before creating the gameplay set. The top panel is
					// kept if it already exists.
					if(mMenuMain != null)
					{
						Destroy(mMenuMain);
						mMenuMain = null;
					}
					if (mItem != null) {
						Destroy(mItem);
						mItem = null;
					}
					if(mPopupInfo != null)
					{
						Destroy(mPopupInfo);
						mPopupInfo = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mTopPannel == null) mTopPannel = (GameObject)Instantiate(Resources.Load(TOP_PANNEL_PREFAB));
					mGameControl = (GameObject)Instantiate(Resources.Load(GAME_CONTROL));
					mMainMenu = (GameObject)Instantiate(Resources.Load(GAME_PREFAB));
					mGamePause = (GameObject)Instantiate(Resources.Load(GAME_PAUSE_PANEL));
					mGameResult = (GameObject)Instantiate(Resources.Load(GAME_RESULT_PANEL));
					mGameLevelUp = (GameObject)Instantiate(Resources.Load(GAME_LEVELUP_PANEL));
					mGameStartAniReady = (GameObject)Instantiate(Resources.Load(GAME_STARTANI_READY));
					mGameEffectManager = (GameObject)Instantiate(Resources.Load(GAME_EFFECT_MANAGER));
					mbNeedInitialize = true;
				break;
			}
		}

		// mSubMode is not updated in this block, so the difference stays until step one copies the
		// request on the next frame, after Initialize.
		if(mChangeSubMode.CompareTo(mSubMode) != 0)
        {
			// The title back button is disabled while a sub panel is replaced. It is re-enabled
			// only when returning to no sub mode outside a game.
			if(mSubMenu != null)
			{
				if(mMainMode == ChangeModeOption.MAIN_MODE.MODE_GAME) {
					GameObject.Find("00_title_back").GetComponent<tk2dButton>().enabled = false;
				}
				else if(mChangeSubMode != ChangeModeOption.SUB_MODE.NULL) {
					GameObject.Find("00_title_back").GetComponent<tk2dButton>().enabled = false;
				} else {
					GameObject.Find("00_title_back").GetComponent<tk2dButton>().enabled = true;
				}
				Destroy(mSubMenu);
			}
			mSubMenu = null;
			switch(mChangeSubMode)
			{
				// Returning to no sub mode drops the pop-up and no-paddle panels.
				case ChangeModeOption.SUB_MODE.NULL:
					if(mPopupInfo != null)
					{
						Destroy(mPopupInfo);
						mPopupInfo = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
				break;
				
				// Most sub mode cases first clear panels used by other views (loading, help,
				// pop-up, no-paddle), then create what their view needs and flag initialization.
				case ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo != null)
					{
						Destroy(mPopupInfo);
						mPopupInfo = null;
					}
					if(mTopPannel == null) mTopPannel = (GameObject)Instantiate(Resources.Load(TOP_PANNEL_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mMenuMain == null) mMenuMain = (GameObject)Instantiate(Resources.Load(MAINMENU_PREFAB));
					
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_RUBY_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					// Shop views keep a pop-up panel and create it if needed, while the option and
					// treasure views destroy it.
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mShop_ruby_gold_paddle == null) mShop_ruby_gold_paddle = (GameObject)Instantiate(Resources.Load(RUBY_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;

				case ChangeModeOption.SUB_MODE.SUBMODE_GOLD_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mShop_ruby_gold_paddle == null) mShop_ruby_gold_paddle = (GameObject)Instantiate(Resources.Load(GOLD_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_OPTION_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo != null)
					{
						Destroy(mPopupInfo);
						mPopupInfo = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					mSubMenu = (GameObject)Instantiate(Resources.Load(OPTION_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_TREASURE_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo != null)
					{
						Destroy(mPopupInfo);
						mPopupInfo = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					mSubMenu = (GameObject)Instantiate(Resources.Load(TREASURE_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_PAD_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mShop_ruby_gold_paddle == null) mShop_ruby_gold_paddle = (GameObject)Instantiate(Resources.Load(PAD_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_INVITE_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					mSubMenu = (GameObject)Instantiate(Resources.Load(INVITE_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_CHARACTER_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					mSubMenu = (GameObject)Instantiate(Resources.Load(CHARACTER_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_PET_PANNEL:
					if(mLoading != null)
					{
						Destroy(mLoading);
						mLoading = null;
					}
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mNoPaddlePanel != null)
					{
						Destroy(mNoPaddlePanel);
						mNoPaddlePanel = null;
					}
					mSubMenu = (GameObject)Instantiate(Resources.Load(PET_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
				
				case ChangeModeOption.SUB_MODE.SUBMODE_GAMEITEM_PANNEL:

					// Slides the main menu out instead of destroying it. Unlike the other cases,
					// it keeps or creates the loading panel, which ShowLoadingPannel can later
					// reuse.
					Util.Move_Panel(mMenuMain, false);		// 캐릭터, 패들에서 아이템으로 갈때
					if(mHelpPopup != null)
					{
						Destroy(mHelpPopup);
						mHelpPopup = null;
					}
					if(mPopupInfo == null) mPopupInfo = (GameObject)Instantiate(Resources.Load(POPUP_INFO_PREFAB));
					if(mLoading == null) mLoading = (GameObject)Instantiate(Resources.Load(LOADING_PANNEL_PREFAB));
					if(mNoPaddlePanel == null) mNoPaddlePanel = (GameObject)Instantiate(Resources.Load(NOPADDLE_PANNEL_PREFAB));
					if(mItem == null) mItem = (GameObject)Instantiate(Resources.Load(GAMEITEM_PANNEL_PREFAB));
					mbNeedInitialize = true;
				break;
			}
		}
		
	}
	
	void Update_TreasurePoint()
	{
	}

	/// <summary>
	/// A new gift pop-up is created on each call, with "Cpi_Panel_" plus type as its name, and
	/// the messages go to that new pop-up. Receivers are optional.
	/// </summary>
	public void getGift(string type, int count)
	{
		
		// Each call loads and instantiates a new pop-up; this class keeps no reference to it.
		GameObject cpi = (GameObject)Instantiate(Resources.Load("prefabs/00_Cpi_Panel"));
		cpi.gameObject.name = "Cpi_Panel_" + type;			
		cpi.SendMessage("setType",type, SendMessageOptions.DontRequireReceiver);
		cpi.SendMessage("setCount",count, SendMessageOptions.DontRequireReceiver);
	}
}

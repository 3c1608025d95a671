using System;
using System.Reflection;
using UnityEngine;

// The parts of the game's prefabs and scene that the jobs look up: names, tags, components and the
// fields the editor would have set.
public static class Panels
{
	static UIAtlas s_atlas;

	// The atlas every NGUI sprite points at; it holds no sprite, so localized names fall back to "en".
	public static UIAtlas Atlas()
	{
		GameObject go = new GameObject("atlas");
		Resources.Add("atlas", go);
		s_atlas = go.AddComponent<UIAtlas>();
		return s_atlas;
	}

	public static GameObject Obj(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		T c = Obj(parent, name, typeof(T)).GetComponent<T>();
		UISprite sprite = c as UISprite;
		if (sprite != null) sprite.atlas = s_atlas ?? Atlas();
		return c;
	}

	// A script on parent whose unset object fields each get a child of that name, as the prefab
	// would hold them.
	public static T Script<T>(GameObject parent) where T : Component
	{
		T script = parent.GetComponent<T>() ?? parent.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(script) != null && !f.GetValue(script).Equals(null)) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, Obj(parent, f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				MethodInfo add = typeof(Panels).GetMethod("Add").MakeGenericMethod(f.FieldType);
				f.SetValue(script, add.Invoke(null, new object[] { parent, f.Name }));
			}
		}
		return script;
	}

	public static GameObject Prefab(string path, string tag = null)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		if (tag != null) go.tag = tag;
		Resources.Add(path, go);
		return go;
	}

	public static GameObject Tagged(this GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	public static GameObject LoadingIcon() { return Obj(null, "loading", typeof(UISprite)).Tagged("LOADING_ICON"); }

	// The main scene's objects: the manager and the native bridge's object.
	public static GameObject Manager()
	{
		Obj(null, "nativeManager", typeof(nativeManager));
		GameObject go = new GameObject("GameManager");
		go.tag = "GameController";
		go.AddComponent<GameManager>();
		return go;
	}

	// The login panel with its nickname input and keyboard.
	public static void Login()
	{
		GameObject input = Prefab("prefabs/gameIdInput");
		Add<UILabel>(input, "InputLabel");
		Add<UISprite>(input, "TitleText");
		Script<gameIdInput>(input);

		GameObject keyboard = Prefab("prefabs/209_engKeyboard");
		keyboard.AddComponent<engKeyboard>();
		for (char c = 'a'; c <= 'z'; c++) Add<tk2dSprite>(keyboard, "key_" + c);
		Add<tk2dSprite>(keyboard, "key_shift");

		GameObject login = Prefab("prefabs/000_Login_Panel", "LOGIN_PANEL");
		Add<tk2dSprite>(login, "00_titleback");
		login.AddComponent<login_script>().m_gameIdInput = input.GetComponent<gameIdInput>();
		Script<login_script>(login);
	}

	// A sprite collection holding the given sprite names.
	public static tk2dSpriteCollectionData Sprites(params string[] names)
	{
		tk2dSpriteCollectionData data = Prefab("sprites/" + string.Join(",", names)).AddComponent<tk2dSpriteCollectionData>();
		data.spriteDefinitions = Array.ConvertAll(names, n => new tk2dSpriteDefinition { name = n });
		return data;
	}

	public static void Title()
	{
		GameObject title = Prefab("prefabs/001_Title_Panel", "TITLE_PANEL");
		Add<tk2dButton>(title, "00_title_back");
		Script<title_script>(title).title_text.Collection = Sprites("title_en", "title_jp");
	}

	// Taps the keys of the engine's on-screen keyboard, then its done key.
	public static void Type(string text)
	{
		GameObject keyboard = GameObject.Find("209_engKeyboard(Clone)");
		foreach (char c in text) keyboard.SendMessage("Input_" + c);
		keyboard.SendMessage("Input_done");
	}

	public static GameObject TopPanel()
	{
		GameObject top = Prefab("prefabs/100_Top_Panel", "ITEM_TABLE");
		Script<menu_top>(top);
		return top;
	}

	// The shop's result popup (011_Popup_Panel).
	public static GameObject PopupPanel()
	{
		GameObject popup = Prefab("prefabs/011_Popup_Panel", "POPUP_INFO");
		Obj(popup, "03_popup_success");
		Obj(popup, "02_popup_empty");
		Script<menu_popup>(popup);
		return popup;
	}

	// The main menu with its rank list.
	public static GameObject MainPanel()
	{
		GameObject main = Prefab("Prefabs/002_Main_Panel", "GAME_MAIN");
		GameObject rank = Obj(main, "02_main_rank_list");
		Rank_panel panel = rank.AddComponent<Rank_panel>();
		panel.mPanel = Add<UIDraggablePanel>(rank, "scroll");
		panel.mPanel.panel = panel.mPanel.gameObject.AddComponent<UIPanel>();
		panel.mGrid = Add<UIGrid>(panel.mPanel.gameObject, "grid");
		panel.Myrank = Script<Rank_script>(Obj(panel.mGrid.gameObject, "myRanking")).gameObject;
		panel.rank_prefabs = Prefab("prefabs/rank_row");
		Script<Rank_script>(panel.rank_prefabs);
		Script<Rank_panel>(rank);
		main.AddComponent<menu_main>().rankPannel = panel;
		Script<menu_main>(main);
		return main;
	}

	// The character panel (004_Charcter_Panel): the hero list, the detail panel and the buy popup.
	public static void CharacterPanel()
	{
		GameObject panel = Prefab("prefabs/004_Charcter_Panel", "GAME_HERO_PANEL");
		Obj(panel, "chr_levelup_lock");
		GameObject row = Prefab("prefabs/hero_row");
		Script<HeroInfo>(Obj(row, "panel"));
		Obj(panel, "hero_list", typeof(UIGrid)).AddComponent<Hero_List>().hero_prefabs = row;
		Script<Hero_Detail_Info>(Obj(panel, "20_chr_levelup"));
		GameObject popup = Obj(panel, "30_chr_popup_panel", typeof(Popup_basic));
		Obj(popup, "02_popup_chr_buy");
		Obj(popup, "02_popup_chr_levelup");
		Add<UISprite>(popup, "02_popup_chr_leveluptext");
		Script<shop_chr>(panel);
	}

	// The scene a sub-panel of the menu opens over: the manager, the loading icon and the top bar.
	// With a top bar made here when the panel under test opens without the main menu.
	public static GameManager Menu(bool top)
	{
		LoadingIcon();
		Prefab("prefabs/000_Login_Panel", "LOGIN_PANEL");
		PopupPanel();
		if (top) UnityEngine.Object.Instantiate(TopPanel());
		else TopPanel();
		return Manager().GetComponent<GameManager>();
	}

	// The item menu (018_Item_Panel) and the panels it opens with: loading and no-paddle.
	public static void ItemPanel()
	{
		GameObject item = Prefab("prefabs/018_Item_Panel");
		menu_item script = Script<menu_item>(item);
		foreach (FieldInfo f in typeof(menu_item).GetFields())
			if (f.Name.EndsWith("_Icon") && f.Name != "select_Icon" && f.Name != "selected_Icon") Script<MenuItem_Icon>((GameObject)f.GetValue(script));
		script.select_Icon.transform.parent = script.life_Icon.transform;
		script.selected_Icon.transform.parent = Script<MenuItem_Icon>(Obj(item, "preview")).transform;
		Add<UISprite>(item, "11_main_start_txt");
		Add<UIButton>(item, "0_main_item_button").gameObject.AddComponent<UIButtonMessage>().target = item;
		Add<UISprite>(item, "0_main_item_button_txt");
		Add<UILabel>(item, "0_main_item_level");
		Add<tk2dSprite>(item, "0_main_item_skill_img");
		Add<UILabel>(item, "0_main_item_text_num");
		Add<tk2dSprite>(item, "0_main_item_text_img");
		GameObject popup = Obj(item, "100_buyitem_panel");
		Obj(popup, "18_popup_buy");
		Obj(popup, "18_popup_levelup");
		Add<UISprite>(popup, "18_popup_leveluptext");
		Add<UISprite>(popup, "18_popup_buytext");
		Script<MenuItem_Icon>(Obj(Obj(item, "BoosterTab"), "2_1", typeof(BoxCollider)));

		Script<menu_loading>(Prefab("prefabs/009_Loading_Panel"));
		Script<menu_nopaddle>(Prefab("prefabs/013_NoPaddle_Panel", "NO_PADDLE_PANEL"));
	}

	// The result and level-up panels of the game (205_Result_Panel, 206_Levelup_Panel).
	public static void ResultPanels()
	{
		GameObject result = Prefab("prefabs/205_Result_Panel", "GAME_RESULT_PANEL");
		Obj(result, "02_result_detail");
		foreach (string label in new[] { "05_result_best_score", "03_result_score", "05_result_get_level_box_text", "05_result_get_coin", "05_result_get_level" }) Add<UILabel>(result, label);
		Add<UISprite>(result, "10_result_best_text");
		Add<UISprite>(result, "10_result_chr");
		Script<game_result>(result);

		GameObject levelup = Prefab("prefabs/206_Levelup_Panel", "GAME_LEVELUP_PANEL");
		Add<tk2dTextMesh>(levelup, "01_levelup_value");
		Add<tk2dTextMesh>(levelup, "06_levelup_giftvalue");
		Obj(levelup, "05_levelup_effect");
		levelup.AddComponent<game_levelup>();
	}

	// The shop (NewUI/window_shop) with its ruby, gold and paddle tabs.
	public static ShopWindow ShopWindow()
	{
		GameObject shop = Prefab("prefabs/NewUI/window_shop");
		ShopWindow window = Script<ShopWindow>(shop);
		for (int i = 1; i <= 5; i++) ShopCell(window.rubyTab, "cell_ruby" + i).item_Value = new[] { 10, 50, 100, 300, 500 }[i - 1];
		Script<shop_ruby>(window.rubyTab);
		Script<shop_pad>(window.paddleTab);
		Script<shop_gold>(window.goldTab);
		GameObject buy = Obj(shop, "100_buy_panel");
		GameObject popup = Obj(buy, "05_popup_buy");
		Add<UIButtonMessage>(popup, "ButtonNo");
		Add<UIButtonMessage>(popup, "ButtonYes");
		return window;
	}

	// A cell of a shop tab, with its price and label sprites named per language.
	public static shop_item ShopCell(GameObject parent, string name)
	{
		shop_item cell = Script<shop_item>(Obj(parent, name));
		cell.buy_price_string = name + "_price_{0}";
		cell.buy_text_string = name + "_text_{0}";
		return cell;
	}

	// The treasure map (016_Treasure_Panel) with its lottery and prize popups.
	public static void TreasurePanel()
	{
		GameObject treasure = Prefab("prefabs/016_Treasure_Panel");
		Obj(treasure, "02_treasure_map");
		Add<UISprite>(treasure, "09_treasure_lottery_txt");
		GameObject lottery = Obj(treasure, "03_treasure_lottery", typeof(Popup_basic));
		Add<tk2dAnimatedSprite>(lottery, "02_treasure_box_Title");
		for (int i = 1; i < 4; i++)
		{
			Add<tk2dAnimatedSprite>(lottery, i + "_treasure_box_btn");
			Add<tk2dSprite>(lottery, i + "_treasure_item");
			Add<tk2dSprite>(lottery, i + "_treasure_selected_item");
			Add<tk2dAnimatedSprite>(lottery, i + "_treasure_box_btn_effect");
		}
		GameObject prize = Obj(treasure, "10_treasure_prize", typeof(Popup_basic));
		Add<tk2dSprite>(prize, "04_tresaure_prize_item");
		Add<tk2dSprite>(prize, "04_tresaure_prize_item_num");
		Script<menu_treasure>(treasure);
	}

	// The options (007_Option_Panel) with the language buttons and the how-to popup.
	public static void OptionPanel()
	{
		GameObject option = Prefab("prefabs/007_Option_Panel");
		foreach (string name in new[] { "howTopic", "howToImg", "howToNextTxt" }) Add<tk2dSprite>(option, name);
		foreach (string lang in new[] { "kr", "jp", "us", "du", "fr", "ru" }) Add<tk2dSprite>(option, "08_lang_" + lang + "_cursor").gameObject.AddComponent<tk2dButton>();
		Add<tk2dTextMesh>(option, "09_option_app_version");
		Add<tk2dButton>(option, "30_option_exit");
		Script<menu_option>(option).howTo.AddComponent<Popup_basic>();
	}

	// The popups of the start and the menu: notice, review, update, exit and Google Play Games.
	public static void Popups()
	{
		GameObject notice = Prefab("prefabs/220_Notice_panel");
		Script<notice>(notice).main.SetActive(false);
		Script<popup_review>(Prefab("prefabs/00_Review_Panel"));
		Prefab("prefabs/201_UpdatePanel").AddComponent<popup_update>();
		Prefab("prefabs/211_ExitPanel").AddComponent<popup_exit>();
		Prefab("prefabs/207_gpgs_panel").AddComponent<gpgsPanel>();
	}

	static GameObject Collides(this GameObject go, string tag = null)
	{
		go.AddComponent<Collider>();
		if (tag != null) go.tag = tag;
		return go;
	}

	// The game: GameControl, the game panel (board, paddle, balls, walls, effects and the in-game
	// popups), the pause panel, the start animation, the effect manager, result and level-up.
	public static void Game()
	{
		Prefab("prefabs/GameControl").AddComponent<GameControl>();
		ResultPanels();
		TopPanel();
		Prefab("prefabs/game_startani_ready", "GAME_START_ANI_READY").AddComponent<tk2dAnimatedSprite>();
		GameObject effect = Prefab("prefabs/effect");
		effect.AddComponent<tk2dAnimatedSprite>();
		Prefab("prefabs/GameEffect_Manager").AddComponent<effect_sprite>().Effect_Prefabs = effect;
		GameObject pause = Prefab("prefabs/203_Pause_Panel", "GAME_PAUSE_PANEL");
		Add<tk2dButton>(pause, "03_pause_exit").messageName = "Set_MainMenu";
		Add<tk2dButton>(pause, "01_pause_resume").messageName = "Set_Continue";

		GameObject game = Prefab("prefabs/200_Game_Panel", "GAME_PANEL");
		GameObject block = Prefab("prefabs/block");
		block.AddComponent<block_script>();
		block.AddComponent<tk2dAnimatedSprite>();
		block.Collides("block_obj");
		GameObject item = Prefab("prefabs/item");
		item.AddComponent<item_script>();
		item.AddComponent<tk2dAnimatedSprite>();
		item.Collides();
		Add<tk2dSprite>(item, "item_effect");
		Add<tk2dAnimatedSprite>(item, "item_ani_effect");
		GameObject board = Obj(game, "BoardControl");
		board.transform.localScale = new Vector3(650, 1000, 1);
		BoardControl boardControl = board.AddComponent<BoardControl>();
		boardControl.Block_List[0] = block;
		boardControl.Item_Prefabs = item;
		boardControl.ParentGameObject = Obj(game, "tiles");

		GameObject bar = Obj(game, "mover_bar", typeof(tk2dAnimatedSprite));
		bar.transform.localPosition = new Vector3(0, -400, 0);
		bar.Collides();
		bar.AddComponent<bar_script>();
		foreach (string name in new[] { "getCoinEff", "continueEff", "mover_body", "01_warning_effect0", "20_bonus_effect", "30_bonus_shoot_effect", "1up_effect", "00_combo_panel", "00_wave_panel", "mover_lazer", "worm_ani" }) Add<tk2dAnimatedSprite>(game, name);
		// The paddle guns' clips; the loop fires at its "gune_shot" frame.
		tk2dSpriteAnimation guneClips = Prefab("anims/paddle_gune").AddComponent<tk2dSpriteAnimation>();
		guneClips.clips = new[] { new tk2dSpriteAnimationClip { name = "paddle_gune_shot_loop", frames = new[] { new tk2dSpriteAnimationFrame { triggerEvent = true, eventInfo = "gune_shot" } } } };
		for (int i = 0; i < 2; i++) Add<tk2dAnimatedSprite>(game, i + "_mover_gune").anim = guneClips;
		foreach (string name in new[] { "RevivalCount", "03_warning_Count", "03_score_value", "01_gold_value", "00_wave_value", "05_hp_value", "ShowTimeNum", "shieldRemainTime" }) Add<tk2dTextMesh>(game, name);
		foreach (string name in new[] { "mover_bar_effect0", "01_die_petsprite", "10_showtime_effect", "00_warning_back", "warning_effect", "02_warning_effect1", "00_wave_img", "05_item_life_level", "05_chr_life_level", "hp_background", "hp_foreground", "03_game_effect_glass", "01_wave_bonus_score" }) Add<tk2dSprite>(game, name);
		foreach (string name in new[] { "mover_effect1", "mover_effect2", "01_ready_shdow", "ready_shadow_big", "ready_shadow_small", "05_background_light1", "06_background_light2", "07_background_light3", "08_background_light4" }) Add<MeshRenderer>(game, name);
		foreach (string name in new[] { "mover_other", "11_die_action", "05_game_life_effect", "12_game_item_btn", "02_gune_collider" }) Obj(game, name);
		for (int i = 0; i < 10; i++)
		{
			Add<tk2dTextMesh>(game, (10 + i) + "_addscore_text");
			Add<tk2dTextMesh>(game, (10 + i) + "_combo_text");
		}
		for (int i = 1; i <= 8; i++)
		{
			Add<tk2dSprite>(game, "0" + i + "_alphabet");
			Add<tk2dAnimatedSprite>(game, "0" + i + "_alphabet_effect");
		}
		for (int i = 0; i < 7; i++) Add<tk2dSprite>(game, "01_combo_effect" + i);
		for (int i = 1; i <= 5; i++) Obj(game, "05_background_layer" + i);
		Obj(game, "mover_magnetcollider", typeof(BoxCollider));
		Add<UISlider>(game, "05_hp_progress");
		Add<UISprite>(game, "02_wave_bonus_icon");
		GameObject pet = Add<tk2dSprite>(game, "mover_pet").gameObject;
		pet.AddComponent<pet_moving_script>();
		Add<tk2dAnimatedSprite>(pet, "moverpet_animation");
		Obj(game, "helper", typeof(pet_script), typeof(tk2dAnimatedSprite));
		Obj(game, "wall_warning", typeof(warningwall_script), typeof(MeshRenderer));
		Obj(game, "wall_bottom").Collides();
		Script<shild_script>(Obj(game, "wall_shild").Collides());
		Obj(game, "00_game_background", typeof(background_script));
		Obj(game, "13_wave_bonus", typeof(wavebonus_script));
		Obj(game, "combo", typeof(combopanel_script));
		Obj(game, "01_gune_animation", typeof(gune_script), typeof(tk2dAnimatedSprite));
		Add<tk2dButton>(game, "20_item_button");
		Add<tk2dSprite>(game, "04_pause_button").gameObject.AddComponent<tk2dButton>().messageName = "Set_Pause";
		Script<showtimebtn_script>(Add<tk2dSprite>(game, "17_BtnShowTime").gameObject).gameObject.AddComponent<tk2dButton>().messageName = "Btn_ShowTime";
		GameObject bullet = Prefab("prefabs/bullet");
		bullet.AddComponent<bullet_script>();
		padgune_script gune = Obj(game, "padgune", typeof(padgune_script)).GetComponent<padgune_script>();
		gune.bullet_prefabs = bullet;
		gune.bullet_parent = Obj(game, "bullets");
		GameObject shot = Prefab("prefabs/lazershot");
		shot.AddComponent<lazershot_script>();
		lazer_script lazer = Obj(game, "lazer", typeof(lazer_script)).GetComponent<lazer_script>();
		lazer.lazer_prefabs = shot;
		lazer.lazer_parent = Obj(game, "lazers");
		GameObject ready = Obj(game, "00_mover_ready", typeof(tk2dAnimatedSprite));
		ready.AddComponent<bar_ready_script>().path_jump_parent = Obj(ready, "path");
		Obj(ready.GetComponent<bar_ready_script>().path_jump_parent, "p1");
		Script<touch_script>(Obj(game, "BaseTouch")).bar_ui = Obj(game, "bar_ui").transform;
		for (int i = 1; i <= 4; i++)
		{
			GameObject ball = Obj(game, "ball_" + i, typeof(tk2dSprite), typeof(Rigidbody)).Collides("ball_obj");
			GameObject particle = Obj(ball, "particle", typeof(ParticleEmitter), typeof(MeshRenderer));
			particle.GetComponent<MeshRenderer>().material = new Material(Shader.Find("Particles/Additive"));
			ball.AddComponent<ball_script>().particle = particle;
		}
		Script<revival_popup>(Obj(game, "16_1up_popup_panel"));
		Obj(game, "18_popup_empty", typeof(notenough_ruby));
		GameObject ruby = Obj(game, "19_Ruby_Panel");
		for (int i = 1; i <= 5; i++) ShopCell(ruby, "cell_ruby" + i);
		Obj(ruby, "100_buyruby_panel");
		Script<Gameruby>(ruby);
	}

	// The pet panel (014_Pet_Panel): the owned pets, the collection, the detail panel and the
	// hatch result.
	public static void PetPanel()
	{
		GameObject panel = Prefab("prefabs/014_Pet_Panel", "GAME_PET_PANEL");
		GameObject row = Prefab("prefabs/pet_row");
		Script<pet_list_info>(Obj(row, "panel"));
		GameObject scroll = Obj(panel, "scroll", typeof(UIDraggablePanel));
		Obj(scroll, "list", typeof(UIGrid)).AddComponent<pet_MyList>().pet_prefabs = row;
		for (int i = 1; i <= 3; i++)
		{
			pet_item item = Obj(panel, "pet_item" + i).AddComponent<pet_item>();
			item._index = i;
			item._PetSpr = Add<UISprite>(item.gameObject, "pet");
			item._PetSpr.gameObject.AddComponent<TweenPosition>().gameObject.AddComponent<BoxCollider>();
			Script<pet_item>(item.gameObject);
		}
		Script<Pet_Detail_Info>(Obj(panel, "40_pet_levelup"));
		GameObject result = Obj(panel, "hatch_result");
		Add<tk2dSprite>(result, "04_text_new");
		Add<tk2dSprite>(result, "04_text_upgrade");
		Script<Pet_Hatch_result>(result);
		panel.AddComponent<shop_pet>().hatchResult = result.GetComponent<Pet_Hatch_result>();
	}
}

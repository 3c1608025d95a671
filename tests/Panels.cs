using System;
using UnityEngine;

// The parts of the game's prefabs and scene that the jobs look up: names, tags, components and the
// fields the editor would have set.
public static class Panels
{
	// The atlas every NGUI sprite points at; it holds no sprite, so localized names fall back to "en".
	public static UIAtlas Atlas()
	{
		GameObject go = new GameObject("atlas");
		Resources.Add("atlas", go);
		return go.AddComponent<UIAtlas>();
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
		return Obj(parent, name, typeof(T)).GetComponent<T>();
	}

	public static UISprite Sprite(GameObject parent, string name, UIAtlas atlas)
	{
		UISprite sprite = Add<UISprite>(parent, name);
		sprite.atlas = atlas;
		return sprite;
	}

	public static GameObject Prefab(string path, string tag = null)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		if (tag != null) go.tag = tag;
		Resources.Add(path, go);
		return go;
	}

	public static GameObject LoadingIcon() { return Obj(null, "loading", typeof(UISprite)).Tagged("LOADING_ICON"); }

	public static GameObject Tagged(this GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	// The login panel with its nickname input and keyboard.
	public static void Login(UIAtlas atlas)
	{
		GameObject input = Prefab("prefabs/gameIdInput");
		gameIdInput idInput = input.AddComponent<gameIdInput>();
		Add<UILabel>(input, "InputLabel");
		Sprite(input, "TitleText", atlas);
		idInput.sameID = Sprite(input, "sameID", atlas);

		GameObject keyboard = Prefab("prefabs/209_engKeyboard");
		keyboard.AddComponent<engKeyboard>();
		for (char c = 'a'; c <= 'z'; c++) Add<tk2dSprite>(keyboard, "key_" + c);
		Add<tk2dSprite>(keyboard, "key_shift");

		GameObject login = Prefab("prefabs/000_Login_Panel", "LOGIN_PANEL");
		login_script script = login.AddComponent<login_script>();
		script.m_gameIdInput = idInput;
		script.day_blackBg = Obj(login, "day_blackBg");
		script.lormelinLogo = Obj(login, "lormelinLogo");
		Add<tk2dSprite>(login, "00_titleback");
	}

	public static void Title()
	{
		Prefab("prefabs/001_Title_Panel", "TITLE_PANEL").AddComponent<title_script>();
	}

	public static GameObject Manager()
	{
		GameObject go = new GameObject("GameManager");
		go.tag = "GameController";
		go.AddComponent<GameManager>();
		return go;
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
		menu_top script = top.AddComponent<menu_top>();
		script.gold_Label = Add<UILabel>(top, "gold");
		script.ruby_Label = Add<UILabel>(top, "ruby");
		script.level_textmesh = Add<tk2dTextMesh>(top, "level");
		script.exp_Label = Add<UILabel>(top, "exp");
		script.expgauge = Add<UISprite>(top, "expgauge");
		return top;
	}

	// One row of a rank list, as Rank_script's fields point at it.
	static Rank_script RankRow(GameObject row)
	{
		Rank_script script = row.AddComponent<Rank_script>();
		script.back = Add<UISprite>(row, "back");
		script.star = Add<UISprite>(row, "star");
		script.userrank = Add<UISprite>(row, "userrank");
		script.userchar = Add<UISprite>(row, "userchar");
		script.userpet = Add<UISprite>(row, "userpet");
		script.userlevel = Add<UILabel>(row, "userlevel");
		script.username = Add<UILabel>(row, "username");
		script.userscore = Add<UILabel>(row, "userscore");
		script.userRanking = Add<UILabel>(row, "userRanking");
		script.textureImg = Add<UITexture>(row, "textureImg");
		return script;
	}

	// The main menu with its rank list.
	public static GameObject MainPanel(UIAtlas atlas)
	{
		GameObject main = Prefab("Prefabs/002_Main_Panel", "GAME_MAIN");
		menu_main script = main.AddComponent<menu_main>();
		script._treasure_text = Add<tk2dTextMesh>(main, "treasure_text");
		script._treasure_slider = Add<UISprite>(main, "treasure_slider");
		script.treasure_count = Add<UILabel>(main, "treasure_count");
		script.rankReset_time = Add<UILabel>(main, "rankReset_time");
		script.paddle_time = Add<UILabel>(main, "paddle_time");
		script.paddle_count = Add<UILabel>(main, "paddle_count");
		script.paddle = Sprite(main, "paddle", atlas);
		script.hero = Sprite(main, "hero", atlas);
		script.pet = Add<tk2dSprite>(main, "pet");
		script.btn_herotext = Sprite(main, "btn_herotext", atlas);
		script.btn_pettext = Sprite(main, "btn_pettext", atlas);
		script.btn_starttext = Sprite(main, "btn_starttext", atlas);
		script.friendsship_icon = Sprite(main, "friendsship_icon", atlas);
		script.friendsship_Obj = Obj(main, "friendsship_Obj");

		GameObject rank = Obj(main, "02_main_rank_list");
		Rank_panel panel = rank.AddComponent<Rank_panel>();
		script.rankPannel = panel;
		panel.loading = Obj(rank, "loading");
		panel.mPanel = Add<UIDraggablePanel>(rank, "scroll");
		panel.mPanel.panel = panel.mPanel.gameObject.AddComponent<UIPanel>();
		panel.mGrid = Add<UIGrid>(panel.mPanel.gameObject, "grid");
		panel.Myrank = RankRow(Obj(panel.mGrid.gameObject, "myRanking")).gameObject;
		GameObject row = Prefab("prefabs/rank_row");
		RankRow(row);
		panel.rank_prefabs = row;
		return main;
	}
}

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
}

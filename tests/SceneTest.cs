using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Panels;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and does Unity's part: it makes the objects a job looks up,
// with the components a prefab would carry, and plays frames.
public abstract class SceneTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	protected readonly List<string> exceptions = new List<string>();
	protected readonly List<string> errors = new List<string>();

	protected SceneTest()
	{
		EngineLoop.Reset();
		Application.logMessageReceived += OnLog;
		// A fresh player, as a new run of the game would have.
		typeof(SaveLoad).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		BaseGame.SetSelect_chr(0);
		BaseGame.SetSelect_pet(0);
		BaseGame.helper_number = 0;
		BaseGame.sound = null;
		BaseGame.game_state = GAME_STATE.NULL;
		BoardControl.PlayingTiles = null;
		BoardControl.EmptyTiles = null;
	}

	void OnLog(string text, string stackTrace, LogType type)
	{
		log.Add(text);
		if (type == LogType.Exception) exceptions.Add(text);
		if (type == LogType.Error) errors.Add(text);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		if (server != null) server.Dispose();
	}

	protected GameServer server;

	// Starts the server stand-in and points the game's "server" setting at it.
	protected GameServer Server()
	{
		server = new GameServer();
		Resources.Add("server", new TextAsset(System.Text.Encoding.ASCII.GetBytes("localhost:" + server.Port), "server"));
		return server;
	}

	// The state the login leaves: the server knows the player, netManager holds the user and the
	// server's time.
	protected GameServer.User SignIn()
	{
		if (server == null) Server();
		string udid = androidMng.Instance.Get_UDID();
		GameServer.User user = server.FindUser(udid) ?? server.AddUser(udid, "player", 0x6B007200);
		SaveLoad.instance.Init();
		EngineLoop.Run(1);
		Request(() => netManager.Instance.Send_LoginUserNew2(), h => netManager.Instance.onLoginUserNew2 = h);
		Request(() => netManager.Instance.Send_CheckTime(), h => netManager.Instance.onCheckTime = h);
		return user;
	}

	// Sends one request through netManager and plays frames until its reply has been handled.
	protected void Request(Action send, Action<netManager.delegateReceiveBuff> hook)
	{
		bool done = false;
		hook(b => done = true);
		send();
		RunUntil(() => done);
	}

	protected GameServer.User user;

	// A player the server knows, with these balances, logged in.
	protected void Player(int ruby, int coin)
	{
		user = Server().AddUser(androidMng.Instance.Get_UDID(), "player", 1);
		user.Ruby = ruby;
		user.Coin = coin;
		SignIn();
	}

	// Logs in and goes from the title to the main menu, as the player does.
	protected GameManager MainMenu(int chr = 0, int pet = 0)
	{
		Player(12, 10000);
		SaveLoad.instance.Set_LangCode((int)SaveLoad._eCountryCode.jp);
		SaveLoad.instance.Set_PreWeek(netManager.Instance.CalcWeek());
		SaveLoad.instance.selectchr = chr;
		SaveLoad.instance.selectpet = pet;
		BaseGame.SetSelect_chr(chr);
		Title();
		MainPanel();
		GameManager manager = Menu(false);
		GameObject.Find("GameManager").SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.NULL));
		EngineLoop.Run(3);
		GameObject.Find("00_title_back").SendMessage("OnMouseUpAsButton");
		RunUntil(() => BaseGame.rank_panel != null && BaseGame.rank_panel.isLoaded);
		return manager;
	}

	protected static void Tap(string obj, string message) { GameObject.Find(obj).SendMessage(message); }

	protected void Saved()
	{
		user.Save = null;
		RunUntil(() => user.Save != null);
	}

	protected void NoErrors()
	{
		Assert.True(exceptions.Count == 0 && errors.Count == 0, string.Join("\n", exceptions) + string.Join("\n", errors));
	}

	// Plays frames until the condition holds, as the engine would; fails after a while.
	protected void RunUntil(Func<bool> condition)
	{
		Assert.True(EngineLoop.RunUntil(condition, 3000), "timed out\n" + string.Join("\n", exceptions) + string.Join("\n", errors));
	}

}

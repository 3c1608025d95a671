/*
 * Drives start-up against a local GameServer. Boot prepares the loading icon, login and title
 * panels and returns the GameManager; each test then passes a device id through androidMng's
 * Recv_UDID message, or waits on the socket. The tests cover a new player choosing a nickname, a
 * known player whose saved bytes come back, and a server that starts listening only after the
 * first connect has failed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Panels;

public class LoginTests : SceneTest
{
	GameManager Boot()
	{
		LoadingIcon();
		Login();
		Title();
		return Manager().GetComponent<GameManager>();
	}

	// The server keeps the player's data as SaveLoad holds it now.
	static void KeepSave(GameServer.User user)
	{
		// CopyToBuff returns the number of bytes it wrote into the 10240-byte buffer, and Take
		// keeps only that many, so the server holds exactly the written save.
		user.Save = new byte[10240];
		user.Save = user.Save.Take(SaveLoad.instance.CopyToBuff(user.Save)).ToArray();
	}

	[Fact]
	public void NewPlayerPicksAFreeNicknameRegistersAndReachesTheTitle()
	{
		Server().AddUser("someone", "taken", 1);
		GameManager manager = Boot();
		androidMng.Instance.SendMessage("Recv_UDID", "new-player");

		RunUntil(() => GameObject.Find("209_engKeyboard(Clone)") != null);
		Assert.False(GameObject.Find("idIputPanel").GetComponent<gameIdInput>().sameID.gameObject.activeSelf);
		// An existing nickname keeps the keyboard open and shows sameID, and no user is added.
		Type("taken");
		RunUntil(() => GameObject.Find("209_engKeyboard(Clone)") != null && GameObject.Find("idIputPanel").GetComponent<gameIdInput>().sameID.gameObject.activeSelf);
		Assert.Single(server.Users);

		Type("alice");
		RunUntil(() => manager.GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_TITLE);
		GameServer.User user = server.FindUser("new-player");
		Assert.Equal("alice", user.Nick);
		Assert.NotNull(user.Save);
		Assert.Equal(1, SaveLoad.instance.Get_Level());
		NoErrors();
	}

	[Fact]
	public void KnownPlayerGoesStraightToTheTitleWithTheSavedData()
	{
		GameServer.User user = Server().AddUser("known-player", "bob", 1);
		user.Ruby = 40;
		user.Level = 7;
		// SaveLoad is reset, given the values to expect, copied to the server user and reset
		// again, so those values can only come back from the server.
		SaveLoad.instance.Init();
		SaveLoad.instance.selectchr = 3;
		SaveLoad.instance.treasure_point = 55;
		KeepSave(user);
		SaveLoad.instance.Init();
		GameManager manager = Boot();
		androidMng.Instance.SendMessage("Recv_UDID", "known-player");

		RunUntil(() => manager.GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_TITLE);
		Assert.Null(GameObject.Find("idIputPanel"));
		Assert.Equal(3, BaseGame.GetSelect_chr());
		Assert.Equal(55, SaveLoad.instance.treasure_point);
		Assert.Equal(40, SaveLoad.instance.Load_Ruby());
		NoErrors();
	}

	[Fact]
	public void TheLoginGoesOnWhenTheServerListensOnlyAfterTheFirstConnectFailed()
	{
		int port = Server().Port;
		server.Dispose();
		GameManager manager = Boot();
		// EventObj existing with a null client shows that the first connect has failed while no
		// server is listening.
		RunUntil(() => GameObject.Find("EventObj") != null && EventObj.Instance.mSocket.mClient == null);

		// The new server reuses the same port, and the user is keyed by the device id the game
		// already holds, so the retried login finds the saved data.
		server = new GameServer(port);
		KeepSave(server.AddUser(androidMng.Instance.Get_UDID(), "bob", 1));
		RunUntil(() => manager.GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_TITLE);
		NoErrors();
	}
}

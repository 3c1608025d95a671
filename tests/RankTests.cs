/*
 * Checks the ranking screens against scores placed on the test server: the weekly list order, the
 * level list, a row's detail panel, and the weekly winner reward followed by the daily gift. Menu
 * builds the login, manager, top and main panels by hand and calls menu_main.Init on the main
 * panel. Score adds a server score with fixed level, character and pet values, and Nick reads a
 * row's name with trailing NUL characters stripped.
 */
using System;
using UnityEngine;
using Xunit;
using static Panels;

public class RankTests : SceneTest
{
	/// <summary>
	/// Values passed as the third AddUser argument for the two other players.
	/// </summary>
	const int KR = 0x6B007200, JP = 0x6A007000;

	GameObject Menu()
	{
		LoadingIcon();
		Prefab("prefabs/000_Login_Panel", "LOGIN_PANEL");
		Manager();
		GameObject top = (GameObject)UnityEngine.Object.Instantiate(TopPanel());
		GameObject main = (GameObject)UnityEngine.Object.Instantiate(MainPanel());
		// Init is called by hand before the caller looks up the Rank_panel child.
		main.GetComponent<menu_main>().Init();
		return main;
	}

	void Score(GameServer.User user, int value, DateTime time)
	{
		server.Scores.Add(new GameServer.Score { User = user, Value = value, Level = 3, Char = 2, Pet = 1, Time = time });
	}

	static string Nick(string row) { return GameObject.Find(row).GetComponent<Rank_script>().username.text.TrimEnd('\0'); }

	[Fact]
	public void RankListsShowScoreOrderAndARowOpensItsDetail()
	{
		GameServer.User me = SignIn();
		Score(server.AddUser("a", "anna", KR), 900, server.Clock());
		Score(server.AddUser("b", "ben", JP), 1500, server.Clock());
		Score(me, 1200, server.Clock());
		// Marks the current week as the previous one, unlike the reward test, which leaves it
		// unset and expects the weekly panel.
		SaveLoad.instance.Set_PreWeek(netManager.Instance.CalcWeek());
		Script<RankDetailInfo>(Prefab("prefabs/020_RankInfo_Panel"));
		Rank_panel rank = Menu().GetComponentInChildren<Rank_panel>();

		RunUntil(() => rank.isLoaded);
		// Rows run by score, highest first: 1500, 1200, 900, with the signed-in user listed as
		// player in second place.
		Assert.Equal(new[] { "ben", "player", "anna" }, new[] { Nick("rankList0000"), Nick("rankList0001"), Nick("rankList0002") });
		Assert.Equal("1,500", GameObject.Find("rankList0000").GetComponent<Rank_script>().userscore.text);
		Assert.Equal("ranking_text_2", GameObject.Find("myRanking").GetComponent<Rank_script>().userrank.spriteName);

		rank.setLevelRank();
		// The level ranking leaves out ben, keeping the signed-in user ahead of anna.
		Assert.Equal(new[] { "player", "anna" }, new[] { Nick("rankList0000"), Nick("rankList0001") });

		GameObject.Find("rankList0001").SendMessage("OnBoxClick");
		RankDetailInfo shown = GameObject.Find("020_RankInfo_Panel(Clone)").GetComponent<RankDetailInfo>();
		Assert.Equal("anna", shown._userNickName.text.TrimEnd('\0'));
		Assert.Equal("900", shown._userBestScore.text);
		Texture flag = GameObject.Find("rankList0001").GetComponent<Rank_script>().textureImg.mainTexture;
		// The detail panel shows the same texture object as the row's flag, compared by reference,
		// and hides sharing for another player's entry.
		Assert.True(flag != null && shown._texFlag.mainTexture == flag);
		Assert.False(shown._shareBtn.activeSelf);
		NoErrors();
	}

	[Fact]
	public void LastWeeksWinnerGetsRubiesThenTheDailyGift()
	{
		GameServer.User me = SignIn();
		// Both scores lie seven days back, in last week, where the signed-in user wins with 1200
		// against 900.
		Score(server.AddUser("a", "anna", KR), 900, server.Clock().AddDays(-7));
		Score(me, 1200, server.Clock().AddDays(-7));
		// More than a day has passed since the last daily gift, so the daily panel is expected
		// after the weekly one.
		SaveLoad.instance.dailygiftTime = DateTime.Now.AddHours(-25);
		GameObject weekly = Prefab("prefabs/210_WeeklyPanel");
		Script<popup_weekly>(weekly);
		// The weekly prefab is given three rows of named child widgets for score, name, character,
		// pet, level and picture.
		for (int i = 1; i <= 3; i++)
		{
			GameObject row = Obj(weekly, "rank" + i);
			Add<UILabel>(row, "rank" + i + "_Score");
			Add<UILabel>(row, "rank" + i + "_Name");
			Add<UISprite>(row, "rank" + i + "_Char");
			Add<UISprite>(row, "rank" + i + "_Pet");
			Add<UILabel>(row, "rank" + i + "_Level");
			Add<UITexture>(row, "rank" + i + "_Picture");
		}
		Prefab("prefabs/208_DailyPanel").AddComponent<popup_dailygift>();
		Menu();

		RunUntil(() => GameObject.Find("210_WeeklyPanel") != null);
		EngineLoop.Run(1);
		// The winner's reward reads 100 and is then credited both on the server and in the save.
		Assert.Equal("100", GameObject.Find("210_WeeklyPanel").GetComponent<popup_weekly>().myRewardLabel.text);
		GameObject.Find("210_WeeklyPanel").SendMessage("On_Ok");
		RunUntil(() => GameObject.Find("208_DailyPanel") != null);
		Assert.Equal(100, me.Ruby);
		Assert.Equal(100, SaveLoad.instance.Load_Ruby());

		GameObject.Find("208_DailyPanel").SendMessage("On_Ok");
		// The daily gift adds one ruby on the server and 30 treasure points; the test then waits
		// for the save round trip to report 1.
		RunUntil(() => GameObject.Find("208_DailyPanel") == null && me.Ruby == 101);
		Assert.Equal(30, SaveLoad.instance.treasure_point);
		RunUntil(() => netManager.Instance.m_retSaveData == 1);
		NoErrors();
	}
}

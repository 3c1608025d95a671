/*
 * Sets up a finished game for a player with 10 rubies and 1000 coins, hero 1 at level 3 and pet 4
 * at level 2, then shows the result panel. It checks the bonus score, the level-up, the
 * leaderboard report and the server save, with a disabled GameControl filling
 * BaseGame.gamecontrol.
 */
using UnityEngine;
using Xunit;
using static Panels;

public class ResultTests : SceneTest
{
	[Fact]
	public void TheResultAddsHeroAndPetBonusesRegistersTheScoreAndLevelsUp()
	{
		Player(10, 1000);
		SaveLoad save = SaveLoad.instance;
		save.selectchr = 1;
		save.selectpet = 4;
		BaseGame.SetSelect_chr(1);
		BaseGame.SetSelect_pet(4);
		save.chr_level[1] = 3;
		save.pet_level[4] = 2;
		save.Set_Paddle(1, false);
		BaseGame.SetPlayScore(10000);
		BaseGame.SetPlayBlockBreak(120);
		BaseGame.SetPlayGold(50);
		BaseGame.Init();
		LoadingIcon();
		Object.Instantiate(TopPanel());
		ResultPanels();
		Object.Instantiate(Resources.Load("prefabs/205_Result_Panel")).name = "205_Result_Panel";
		Object.Instantiate(Resources.Load("prefabs/206_Levelup_Panel")).name = "206_Levelup_Panel";
		BaseGame.gamecontrol = Obj(null, "GameControl", typeof(GameControl)).GetComponent<GameControl>();
		BaseGame.gamecontrol.enabled = false;
		EngineLoop.Run(1);

		GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").SendMessage("Show_Result");
		// The total is the base score plus two truncated percentage bonuses, from the pet stat and
		// the hero's main skill; with a 5 percent pet stat and no skill it would be 10000 + 500 =
		// 10500.
		int total = 10000 + (int)(10000 * DataManager.instance.Get_PetStat(4, 2) / 100) + (int)(10000 * DataManager.instance.get_MainSkill(1, 3) / 100f);
		Assert.Equal(total.ToString("###,###,###,##0"), GameObject.Find("03_result_score").GetComponent<UILabel>().text);
		// The result raises the level to 2 and sets paddles to BaseGame.paddle_Max.
		Assert.Equal(2, save.Get_Level());
		Assert.Equal(BaseGame.paddle_Max, save.Get_Paddle());
		Assert.Contains("Social.ReportScore " + total + " LEADERBOARD_ID", log);
		RunUntil(() => user.Save != null);
		Assert.Equal(total, server.Scores[0].Value);
		// The level-up adds one ruby and 1500 coins, on top of the 50 gold collected in play.
		Assert.Equal(10 + 1, user.Ruby);
		Assert.Equal(1000 + 1500 + 50, user.Coin);
		Assert.Equal(user.Coin, save.Load_Gold());
		NoErrors();
	}
}

/*
 * Plays rounds of the block-breaking game through its scene objects. Play sets up the player, the
 * show-time items and the pet, enters game mode and waits until the ready sprite is hidden. The
 * helpers then fake collisions and triggers by sending engine messages directly instead of moving
 * the ball. The tests check scoring, block damage, item drops, the change of wave, the show-time
 * gauge, the zig-zag aim, pausing and quitting, and the revival offer with and without enough
 * rubies. The manager field is set in Play and lets later checks read the game's current modes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Panels;

public class GameTests : SceneTest
{
	GameManager manager;

	// Logs in and starts a round as the loading panel does, then plays until the ready animation
	// has handed over to the game.
	void Play(int showTimeItems = 0, int pet = 0)
	{
		// Ten rubies and no gold: the revival test expects 10 - 7 = 3 rubies after one revival,
		// and another test lowers the total to 6 to fall short.
		Player(10, 0);
		// Slot 5 holds the show-time items the round starts with; one use is expected to bring it
		// to 0.
		SaveLoad.instance.shopitem_buy[5] = showTimeItems;
		// Level 1 matches the Get_PetStat(pet, 1) values that the score and gauge checks expect.
		SaveLoad.instance.pet_level[pet] = 1;
		// The assignment sets SaveLoad's selected pet and passes the same value to BaseGame, so
		// both agree.
		BaseGame.SetSelect_pet(SaveLoad.instance.selectpet = pet);
		Game();
		manager = Menu(false);
		EngineLoop.Run(2);
		GameObject.Find("GameManager").SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_GAME, ChangeModeOption.SUB_MODE.NULL));
		RunUntil(() => BaseGame.game_state == GAME_STATE.GAME && !GameObject.Find("00_mover_ready").renderer.enabled);
	}

	static void Hit(GameObject target, GameObject by)
	{
		// Only gameObject is set on the Collision, so the handlers that receive it get nothing
		// else about the contact.
		target.SendMessage("OnCollisionEnter", new Collision { gameObject = by });
	}

	// Breaks a one-hit block of the first wave in column 2 and returns the large-paddle item it drops.
	static item_script DropLarge()
	{
		// The tile is matched only by the x of grid position (2, 5), wave 1 and the ONEBLOCK kind;
		// First throws if no tile matches.
		PlayingTile large = BoardControl.PlayingTiles.First(t => t.Tile.transform.localPosition.x == GridPositions.GetVector(2, 5).x && t.blockScript.Wave == 1 && t.blockScript.MyType == BLOCK_KIND.ONEBLOCK);
		Hit(large.Tile, GameObject.Find("ball_1"));
		// Single throws unless there is exactly one active LARGE item under tiles, so either no
		// drop or two drops fail the test here.
		return GameObject.Find("tiles").GetComponentsInChildren<item_script>().Single(i => i.Get_Active() && i.itemtype == ITEM_KIND.LARGE);
	}

	static void Catch(item_script item)
	{
		// The item's trigger is given the collider of mover_bar, as if the paddle had touched it.
		item.SendMessage("OnTriggerEnter", GameObject.Find("mover_bar").GetComponent<Collider>());
	}

	static PlayingTile[] Tiles(BLOCK_KIND kind)
	{
		// Only active blocks count, so broken blocks drop out of later lookups.
		return BoardControl.PlayingTiles.Where(t => t.blockScript.Get_Active() && t.blockScript.MyType == kind).ToArray();
	}

	[Fact]
	public void APlayedWaveBreaksBlocksDropsItemsAndLoadsTheNext()
	{
		Play();
		Assert.Equal(46, BoardControl.PlayingTiles.Count);
		Assert.Equal(11, Tiles(BLOCK_KIND.TWOBLOCK).Length);
		Assert.Equal(2, Tiles(BLOCK_KIND.NOBREAK).Length);

		// A touch at three quarters of the screen width moves the paddle to 650 * (0.75 - 0.5) =
		// 162.5. While the touch is held the ball stays linked to the paddle, and releasing it
		// launches the ball.
		Input.Touch(new Vector3(Screen.width * 0.75f, 100, 0), true);
		EngineLoop.Run(1);
		Assert.Equal(650 * 0.25f, bar_script.obj_player.localPosition.x, 3);
		ball_script ball = GameObject.Find("ball_1").GetComponent<ball_script>();
		Assert.True(ball.Get_ActiveLink());
		Input.Touch(new Vector3(Screen.width * 0.75f, 100, 0), false);
		EngineLoop.Run(1);
		Assert.False(ball.Get_ActiveLink());

		PlayingTile blue = Tiles(BLOCK_KIND.BLUE)[0];
		Hit(blue.Tile, ball.gameObject);
		Assert.False(blue.blockScript.Get_Active());
		// A plain block is worth 40 plus the level-1 value of subskill 5.
		int block = 40 + DataManager.instance.get_SubSkill5_value(1);
		Assert.Equal(block, BaseGame.GetPlayScore());
		PlayingTile red = Tiles(BLOCK_KIND.RED)[0];
		Hit(red.Tile, ball.gameObject);
		// The red block adds a second block value, 2 * 20 and pet 0's level-1 stat, so with a
		// subskill bonus b and a stat s the total is 2 * (40 + b) + 40 + s.
		Assert.Equal(block + block + 2 * 20 + (int)DataManager.instance.Get_PetStat(0, 1), BaseGame.GetPlayScore());

		PlayingTile two = Tiles(BLOCK_KIND.TWOBLOCK)[0];
		Hit(two.Tile, ball.gameObject);
		// One hit does not remove a two-hit block; it turns the block into a one-hit block.
		Assert.Equal(BLOCK_KIND.ONEBLOCK, two.blockScript.MyType);

		Catch(DropLarge());
		tk2dAnimatedSprite head = GameObject.Find("mover_bar").GetComponent<tk2dAnimatedSprite>();
		Assert.Equal(head.GetClipIdByName("chr1_head_large_0"), head.clipId);

		// Each pass hits a snapshot of the list, so tiles added when the next wave loads are not
		// hit. The first pass turns two-hit blocks into one-hit blocks and the second breaks them;
		// unbreakable blocks are skipped, and the wave still ends.
		foreach (PlayingTile tile in BoardControl.PlayingTiles.ToArray())
			if (tile.blockScript.Get_Active() && tile.blockScript.MyType != BLOCK_KIND.NOBREAK) Hit(tile.Tile, ball.gameObject);
		foreach (PlayingTile tile in BoardControl.PlayingTiles.ToArray())
			if (tile.blockScript.Get_Active() && tile.blockScript.MyType != BLOCK_KIND.NOBREAK) Hit(tile.Tile, ball.gameObject);
		Assert.Equal(2, BaseGame.GetPlaywavelevel());
		Assert.Equal(46, BoardControl.PlayingTiles.Count(t => t.blockScript.Wave == 2));

		// The combo banner's sprite 0 flies from above to the centre.
		GameObject centre = GameObject.Find("01_combo_effect0");
		Assert.True(centre.renderer.enabled);
		EngineLoop.Run(60);
		Assert.InRange(centre.transform.localPosition.y, 0f, 199f);
		NoErrors();
	}

	[Fact]
	public void ACaughtGunItemFiresBullets()
	{
		Play();
		item_script drop = DropLarge();
		// The dropped item's type is overwritten before the catch, so it acts as a gun pick-up
		// without needing a block that drops one.
		drop.itemtype = ITEM_KIND.GUNE;
		Catch(drop);
		// Thirty frames give the gun time to fire, after which at least one bullet under bullets
		// must be active.
		EngineLoop.Run(30);
		Assert.Contains(GameObject.Find("bullets").GetComponentsInChildren<bullet_script>(), b => b.Get_Active());
		NoErrors();
	}

	[Fact]
	public void AShowTimeItemBroughtIntoTheRoundStartsTheBonusFromItsButton()
	{
		Play(1);
		Assert.True(GameObject.Find("17_BtnShowTime").renderer.enabled);
		Tap("17_BtnShowTime", "OnMouseUpAsButton");
		Assert.True(BaseGame.boardcontrol.bisBonusEvent);
		// Using the button spends the only stored show-time item.
		Assert.Equal(0, SaveLoad.instance.shopitem_buy[5]);
		NoErrors();
	}

	// Each start of the gauge, as the show-time button makes it, is cut short by pet 17 from the
	// same full length.
	[Fact]
	public void PetSeventeensGaugeIsAsLongAfterEachStart()
	{
		Play(2, 17);
		showtimebtn_script button = GameObject.Find("17_BtnShowTime").GetComponent<showtimebtn_script>();
		button.showtimeProgressStart();
		button.showtimeProgressStart();
		EngineLoop.Run(60);
		// After 60 frames the fill is 1 minus the elapsed time over a gauge length of 50 less pet
		// 17's level-1 stat; with a stat of 10 and a frame time of 1/60 that is 1 - 1/40 = 0.975,
		// compared to four decimals.
		Assert.Equal(1f - 60 * EngineLoop.FrameTime / (50f - DataManager.instance.Get_PetStat(17, 1)), button.showtime_slider.fillAmount, 4);
		NoErrors();
	}

	[Fact]
	public void TheZigZagAimTakesTheLowestRowFromTheEndItsParityGives()
	{
		Play();
		// Distinct y values of the active wave-1 tiles, highest first, so the last entry is the
		// lowest row and the length is the number of rows.
		float[] rows = BoardControl.PlayingTiles.Where(t => t.blockScript.Get_Active() && t.blockScript.Wave == 1).Select(t => t.Tile.transform.position.y).Distinct().OrderByDescending(y => y).ToArray();
		Assert.True(rows.Length >= 3);
		float[] lowest = BoardControl.PlayingTiles.Where(t => t.blockScript.Get_Active() && t.blockScript.MyType != BLOCK_KIND.NOBREAK && t.Tile.transform.position.y == rows[rows.Length - 1]).Select(t => t.Tile.transform.position.x).ToArray();
		Util_Game.InitZigZagPos();
		// An odd number of rows aims at the smallest x among the breakable tiles of the lowest
		// row, an even number at the largest; for example 5 rows gives lowest.Min().
		Assert.Equal(rows.Length % 2 == 1 ? lowest.Min() : lowest.Max(), Util_Game.Check_ZigZagPos_TilePos().x);
		NoErrors();
	}

	[Fact]
	public void PauseStopsPlayContinueResumesAndQuitEndsTheRoundToTheMainMenu()
	{
		Title();
		MainPanel();
		Play();
		Tap("04_pause_button", "OnMouseUpAsButton");
		Assert.True(BaseGame.isPause);
		// The pause sets the time scale to 0, so playTime must not grow over the next 30 frames.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, GameObject.Find("203_Pause_Panel(Clone)").transform.localPosition.x);
		float played = GameObject.Find("GameControl(Clone)").GetComponent<GameControl>().playTime;
		EngineLoop.Run(30);
		Assert.Equal(played, GameObject.Find("GameControl(Clone)").GetComponent<GameControl>().playTime);

		Tap("01_pause_resume", "OnMouseUpAsButton");
		Assert.False(BaseGame.isPause);
		// Resume clears isPause at once, but the time scale returns to 1 only later, so the test
		// waits for it before checking that playTime grows.
		RunUntil(() => Time.timeScale == 1f);
		EngineLoop.Run(2);
		Assert.True(GameObject.Find("GameControl(Clone)").GetComponent<GameControl>().playTime > played);

		Tap("04_pause_button", "OnMouseUpAsButton");
		// Quitting from the pause panel goes straight to the result state, with the result panel
		// at x 0.
		Tap("03_pause_exit", "OnMouseUpAsButton");
		Assert.Equal(GAME_STATE.GAMERESULT, BaseGame.game_state);
		Assert.Equal(0f, GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").transform.localPosition.x);
		Saved();
		Tap("205_Result_Panel(Clone)", "OKButtonClick");
		// OK on the result goes back to the main-menu submode of the title mode, and the wait
		// lasts until the main panel exists again.
		RunUntil(() => manager.GetCurSubMode() == ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU && GameObject.Find("002_Main_Panel(Clone)") != null);
		Assert.Equal(ChangeModeOption.MAIN_MODE.MODE_TITLE, manager.GetCurMainMode());
		NoErrors();
	}

	// Drops the ball into the bottom wall until the round ends.
	void LoseBalls()
	{
		// Each pass waits until play has resumed, then sends a bottom-wall collision to the ball.
		// The loop ends only at GAMEEND, so every life the round has is spent, and it does nothing
		// if the round has already ended.
		GameObject ball = GameObject.Find("ball_1"), bottom = GameObject.Find("wall_bottom");
		while (BaseGame.game_state != GAME_STATE.GAMEEND)
		{
			RunUntil(() => BaseGame.game_state == GAME_STATE.GAME);
			Hit(ball, bottom);
		}
	}

	[Fact]
	public void WhenTheLifeRunsOutSevenRubiesReviveAndNoEndsTheRound()
	{
		Play();
		LoseBalls();
		// These tests treat a panel whose local x is 0 as shown on screen.
		Assert.Equal(0f, GameObject.Find("16_1up_popup_panel").transform.localPosition.x);
		Tap("16_1up_popup_panel", "OK");
		Saved();
		RunUntil(() => BaseGame.game_state == GAME_STATE.GAME && Time.timeScale == 1f);
		// A revival costs 7 rubies, leaving 10 - 7 = 3 in both the user record and the save.
		Assert.Equal(10 - 7, user.Ruby);
		Assert.Equal(10 - 7, SaveLoad.instance.Load_Ruby());

		LoseBalls();
		RunUntil(() => BaseGame.game_state == GAME_STATE.GAMERESULT);
		Assert.Equal(0f, GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").transform.localPosition.x);

		// A retried round offers the revival again.
		Tap("GameControl(Clone)", "ReTryGame");
		LoseBalls();
		Assert.Equal(0f, GameObject.Find("16_1up_popup_panel").transform.localPosition.x);
		NoErrors();
	}

	[Fact]
	public void WithTooFewRubiesTheRevivalLeadsToTheRubyPanelAndNoGoesToTheResult()
	{
		Play();
		// Six rubies is one short of the 7 a revival costs; setting user.Ruby in the same step
		// keeps the user record and the save equal.
		SaveLoad.instance.Save_Ruby(user.Ruby = 6);
		LoseBalls();
		Tap("16_1up_popup_panel", "OK");
		Assert.Equal(0f, GameObject.Find("18_popup_empty").transform.localPosition.x);
		Assert.Equal(6, SaveLoad.instance.Load_Ruby());

		// OutSide dismisses the empty popup, so OK is tapped again to bring it back before
		// Set_Popup_Ok leads to the ruby panel.
		Tap("18_popup_empty", "OutSide");
		Tap("16_1up_popup_panel", "OK");
		Tap("18_popup_empty", "Set_Popup_Ok");
		Assert.Equal(0f, GameObject.Find("19_Ruby_Panel").transform.localPosition.x);
		// The purchase is tried only once the loading icon has moved to x 1000.
		RunUntil(() => GameObject.FindGameObjectWithTag("LOADING_ICON").transform.localPosition.x == 1000f);
		// This purchase is expected to fail: the popup shows the failed sprite, the confirm window
		// stays open and the rubies stay at 6.
		Tap("19_Ruby_Panel", "Set_BuyRuby3");
		Assert.Equal("txt_popup_failed_en", GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>()._txt_success.spriteName);
		Assert.True(GameObject.Find("19_Ruby_Panel").GetComponent<Gameruby>().confirmWindow.activeSelf);
		Assert.Equal(6, SaveLoad.instance.Load_Ruby());

		// Raising user.Ruby by 100 before BuyRuby_Complete means the completion finds 106 rubies,
		// which must reach the save and bring the 1-up popup back.
		user.Ruby += 100;
		Tap("19_Ruby_Panel", "BuyRuby_Complete");
		RunUntil(() => GameObject.Find("16_1up_popup_panel").transform.localPosition.x == 0f);
		Assert.Equal(106, SaveLoad.instance.Load_Ruby());
		// Exit turns down the revival, so the round goes to the result and the rubies stay at 106.
		Tap("16_1up_popup_panel", "Exit");
		RunUntil(() => BaseGame.game_state == GAME_STATE.GAMERESULT);
		Assert.Equal(106, user.Ruby);
		NoErrors();
	}
}

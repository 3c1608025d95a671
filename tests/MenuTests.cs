/*
 * Tests the main menu and the panels it opens. Each test prepares the panels it needs, builds a
 * player through MainMenu, then taps buttons by message and checks the labels on screen together
 * with SaveLoad or the user record. The tests cover the title's hand-over to the main menu, buying
 * skills and items before a round, the timed paddle refill, the path from having no paddle to the
 * paddle shop, and a treasure map that opens a prize box.
 */
using System;
using UnityEngine;
using Xunit;
using static Panels;

public class MenuTests : SceneTest
{
	[Fact]
	public void TheTitleLeadsToTheMainMenuWithTheSavedPlayer()
	{
		GameManager manager = MainMenu(2, 6);
		Assert.Equal(1, GameObject.Find("001_Title_Panel(Clone)").GetComponent<title_script>().title_text.spriteId);
		Assert.Equal(ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU, manager.GetCurSubMode());
		menu_top top = GameObject.Find("100_Top_Panel(Clone)").GetComponent<menu_top>();
		Assert.Equal("12", top.ruby_Label.text);
		// Gold is shown with a thousands separator, so 10000 reads 10,000.
		Assert.Equal("10,000", top.gold_Label.text);
		menu_main main = GameObject.Find("002_Main_Panel(Clone)").GetComponent<menu_main>();
		Assert.Equal("hero_3", main.hero.spriteName);
		Assert.Equal("+5", main.paddle_count.text);
		Assert.True(main.friendsship_Obj.activeSelf);
		// The partner icon comes from row 2 of HeroMain_partnerpetIcon, the same index whose hero
		// sprite is named hero_3.
		Assert.Equal(DataManager.instance.HeroMain_partnerpetIcon[2, 0], main.friendsship_icon.spriteName);
		NoErrors();
	}

	[Fact]
	public void SkillsAndItemsAreBoughtBeforeTheStartSpendsAPaddle()
	{
		ItemPanel();
		GameManager manager = MainMenu();
		Tap("002_Main_Panel(Clone)", "StartButtonClick");
		EngineLoop.Run(3);

		// Get_skillPrice(0, 1) is the gold charged when the first skill goes from level 1 to level
		// 2.
		int price = DataManager.instance.Get_skillPrice(0, 1);
		Tap("0_main_item_button", "OnClick");
		Saved();
		Assert.Equal(2, SaveLoad.instance.chr_skill1_level);
		Assert.Equal(10000 - price, user.Coin);
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());

		// Choosing an item on the panel makes the same main item button buy that item instead,
		// because the button acts on the current selection.
		Tap("018_Item_Panel(Clone)", "Shop_Item1");
		Tap("0_main_item_button", "OnClick");
		Saved();
		Assert.Equal(1, SaveLoad.instance.shopitem_buy[(int)SHOP_ITEM.ITEM_HEART]);
		Assert.Equal(10000 - price - DataManager.instance.Get_ItemPrice(0), user.Coin);
		Assert.Equal("1", GameObject.Find("itemheart_Icon").GetComponent<MenuItem_Icon>().m_count.text);

		Tap("018_Item_Panel(Clone)", "Shop_Item5");
		Tap("0_main_item_button", "OnClick");
		Saved();
		// Item 5 is expected to give one of helpers 1, 3 and 4, and the icon's name follows the
		// number given.
		Assert.Contains(BaseGame.helper_number, new[] { 1, 3, 4 });
		Assert.Equal("helper_" + BaseGame.helper_number, GameObject.Find("2_1").GetComponent<MenuItem_Icon>().m_icon.spriteName);

		// A maxed skill hides the price; an item chosen after it shows its own.
		menu_item items = GameObject.Find("018_Item_Panel(Clone)").GetComponent<menu_item>();
		// Level 30 is treated here as the skill's maximum.
		SaveLoad.instance.chr_skill1_level = 30;
		Tap("018_Item_Panel(Clone)", "Shop_Skill1");
		Assert.False(items.item_coin_img.gameObject.activeSelf);
		Tap("018_Item_Panel(Clone)", "Shop_Item1");
		Assert.True(items.item_coin_img.gameObject.activeSelf && items._itempricetext.gameObject.activeSelf);
		NoErrors();

		Tap("018_Item_Panel(Clone)", "Set_GameItem");
		Assert.Equal(4, SaveLoad.instance.Get_Paddle());
		RunUntil(() => manager.GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_GAME);
	}

	[Fact]
	public void PaddlesRefillOneEvery900SecondsUpToTheMaximum()
	{
		MainMenu();
		menu_main main = GameObject.Find("002_Main_Panel(Clone)").GetComponent<menu_main>();
		// Two paddles and a timer stamp 1900 seconds old: 1900 / 900 gives two refills with 100
		// seconds into the third, so the count becomes 4 and the countdown starts with 13: for the
		// 800 seconds left.
		SaveLoad.instance.Set_Paddle(2, false);
		SaveLoad.instance.timepaddelTime = DateTime.Now.AddSeconds(-1900);
		EngineLoop.Run(1);
		Assert.Equal(4, SaveLoad.instance.Get_Paddle());
		Assert.StartsWith("13:", main.paddle_time.text);
		Assert.Equal("+4", main.paddle_count.text);

		// 9000 seconds is ten refills, enough to reach paddle_Max from any count, and at the
		// maximum the label reads max.
		SaveLoad.instance.timepaddelTime = DateTime.Now.AddSeconds(-9000);
		EngineLoop.Run(1);
		Assert.Equal(BaseGame.paddle_Max, SaveLoad.instance.Get_Paddle());
		Assert.Equal("max", main.paddle_time.text);
		NoErrors();
	}

	[Fact]
	public void WithNoPaddleTheStartOpensTheNoPaddlePanelWhoseOkOpensThePaddleShop()
	{
		ItemPanel();
		ShopWindow();
		GameManager manager = MainMenu();
		SaveLoad.instance.Set_Paddle(0, false);
		Tap("002_Main_Panel(Clone)", "StartButtonClick");
		EngineLoop.Run(3);
		Tap("018_Item_Panel(Clone)", "Set_GameItem");
		Assert.Equal(0f, GameObject.Find("013_NoPaddle_Panel(Clone)").transform.localPosition.x);
		// After 120 frames the mode must still not be the game, so a missing paddle blocks the
		// start rather than only delaying it.
		EngineLoop.Run(120);
		Assert.NotEqual(ChangeModeOption.MAIN_MODE.MODE_GAME, manager.GetCurMainMode());

		// OK on the no-paddle panel switches to the paddle-panel submode, with its paddle tab at x
		// 0.
		Tap("013_NoPaddle_Panel(Clone)", "Set_NoPaddle_Ok");
		EngineLoop.Run(3);
		Assert.Equal(ChangeModeOption.SUB_MODE.SUBMODE_PAD_PANNEL, manager.GetCurSubMode());
		Assert.Equal(0f, GameObject.Find("paddleTab").transform.localPosition.x);
		NoErrors();
	}

	[Fact]
	public void ATreasureMapOpensABoxWhoseGoldReachesTheServer()
	{
		TreasurePanel();
		MainMenu();
		// With one treasure map, the draw uses it up before any box is chosen.
		SaveLoad.instance.treasure_count = 1;
		Tap("002_Main_Panel(Clone)", "TreasureButtonClick");
		EngineLoop.Run(3);
		Tap("016_Treasure_Panel(Clone)", "Set_Treasure_Lottery");
		Assert.Equal(0, SaveLoad.instance.treasure_count);
		Tap("016_Treasure_Panel(Clone)", "Set_Treasure_Box2");
		Saved();
		// The box's prize is 1000, 5000 or 10000 gold above the starting 10000.
		Assert.Contains(user.Coin - 10000, new[] { 1000, 5000, 10000 });
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());
		Assert.True(GameObject.Find("2_treasure_selected_item").GetComponent<tk2dSprite>().renderer.enabled);

		// After the prize is closed, the lottery stays off screen and drawing again does nothing,
		// because no map is left.
		Tap("10_treasure_prize", "CloseButtonClick");
		Assert.NotEqual(0f, GameObject.Find("03_treasure_lottery").transform.localPosition.x);
		Tap("016_Treasure_Panel(Clone)", "Set_Treasure_Lottery");
		Assert.NotEqual(0f, GameObject.Find("03_treasure_lottery").transform.localPosition.x);
		Assert.Equal(0, SaveLoad.instance.treasure_count);
		NoErrors();
	}
}

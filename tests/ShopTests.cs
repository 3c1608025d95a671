/*
 * Covers the shop window: buying paddles and gold with rubies, refusing when rubies are short,
 * ruby purchases that fail or succeed, and the result screen's share image. Shop opens the menu
 * with one ruby balance set on both the server and the save, and fills the first server promotion,
 * which the ruby tab is expected to show as a 20 percent bonus.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Panels;

public class ShopTests : SceneTest
{
	void Shop(int rubies)
	{
		ShopWindow();
		MainMenu();
		user.Ruby = rubies;
		SaveLoad.instance.Save_Ruby(rubies);
		server.Promotions[0, 0] = 1005;
		server.Promotions[0, 1] = 20;
	}

	[Fact]
	public void PaddlesAndGoldAreBoughtWithRubiesAndThePromotionReachesTheRubyTab()
	{
		Shop(200);
		Tap("002_Main_Panel(Clone)", "PaddleButtonClick");
		RunUntil(() => GameObject.Find("cell_ruby5") != null && GameObject.Find("cell_ruby5").GetComponent<shop_item>().promotion_Label.text == "20 % BONUS");
		// The bonus on this cell is shown as +100.
		Assert.Equal("+100", GameObject.Find("cell_ruby5").GetComponent<shop_item>().promotion_Add.text);
		Assert.Equal(0f, GameObject.Find("paddleTab").transform.localPosition.x);

		Tap("paddleTab", "Set_BuyPad2");
		Tap("ButtonYes", "OnClick");
		Saved();
		// The second paddle pack adds 55 paddles to the 5 on hand, costs 11 rubies and gives 33
		// treasure points.
		Assert.Equal(5 + 55, SaveLoad.instance.Get_Paddle());
		Assert.Equal(200 - 11, user.Ruby);
		Assert.Equal(user.Ruby, SaveLoad.instance.Load_Ruby());
		Assert.Equal(33, SaveLoad.instance.treasure_point);

		Tap("window_shop(Clone)", "GoldTabClick");
		Tap("goldTab", "Set_BuGold1");
		Tap("ButtonYes", "OnClick");
		Saved();
		// The first gold pack costs 10 rubies and adds 10000 coins.
		Assert.Equal(200 - 11 - 10, user.Ruby);
		Assert.Equal(10000 + 10000, user.Coin);
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());
		NoErrors();
	}

	[Fact]
	public void WithTooFewRubiesTheEmptyPopupShowsAndNothingIsBought()
	{
		// Four rubies cannot pay for the first paddle pack, so only the ruby popup appears.
		Shop(4);
		Tap("002_Main_Panel(Clone)", "PaddleButtonClick");
		EngineLoop.Run(3);
		Tap("paddleTab", "Set_BuyPad1");
		Tap("ButtonYes", "OnClick");
		EngineLoop.Run(2);
		Assert.True(GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>()._ruby.activeSelf);
		Assert.Equal(5, SaveLoad.instance.Get_Paddle());
		Assert.Equal(4, SaveLoad.instance.Load_Ruby());
		Assert.Equal(4, user.Ruby);
		NoErrors();
	}

	[Fact]
	public void AnUnpaidRubyPurchaseChangesNothingAndAPaidOneBringsTheServersCount()
	{
		Shop(12);
		Tap("100_Top_Panel(Clone)", "Set_Ruby");
		RunUntil(() => GameObject.Find("rubyTab") != null && GameObject.Find("rubyTab").transform.localPosition.x == 0f);

		// The server balance has not changed yet, so the purchase reports failure and the local
		// count stays at 12.
		Tap("rubyTab", "Set_BuyRuby3");
		EngineLoop.Run(2);
		Assert.Equal("txt_popup_failed_en", GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>()._txt_success.spriteName);
		Assert.Equal(12, SaveLoad.instance.Load_Ruby());
		Assert.Equal(0, SaveLoad.instance.treasure_count);

		// Raising the server count by 100 makes the completion read 112 from the server and add
		// one treasure count.
		user.Ruby += 100;
		Tap("rubyTab", "BuyRuby_Complete");
		Saved();
		Assert.Equal(112, SaveLoad.instance.Load_Ruby());
		Assert.Equal(1, SaveLoad.instance.treasure_count);
		NoErrors();
	}

	[Fact]
	public void TheResultsShareButtonHandsAPngOfTheScreenToTheBridge()
	{
		Menu(false);
		ResultPanels();
		Object.Instantiate(Resources.Load("prefabs/205_Result_Panel"));
		Tap("205_Result_Panel(Clone)", "Set_Shared");
		EngineLoop.Run(1);
		// The screenshot is written under temporaryCachePath with the screen size in its name.
		string file = Path.Combine(Application.temporaryCachePath, "screen_720x1280.png");
		Assert.Contains("nativeManager.shared " + file, log);
		byte[] png = File.ReadAllBytes(file);
		// These are the PNG signature bytes; bytes 16 to 23 hold the IHDR width and height as
		// big-endian integers, so the image is 720 by 1280.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
		Assert.Equal(720, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(1280, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
		NoErrors();
	}
}

/*
 * Tests the hero panel of the menu. Each test starts a player with 100 rubies and 10000 gold,
 * opens the hero list and waits until the hero_14 row exists, then works the rows by sending their
 * button messages. The first test checks that buying, levelling and selecting a hero change both
 * the user totals and what SaveLoad keeps. The second checks that heroes the player cannot afford
 * bring up the empty popup and leave every total unchanged.
 */
using UnityEngine;
using Xunit;
using static Panels;

public class CharacterTests : SceneTest
{
	void Open()
	{
		Player(100, 10000);
		CharacterPanel();
		Menu(true).Set_Chracter();
		RunUntil(() => GameObject.Find("hero_14") != null);
	}

	/// <summary>
	/// Row objects are numbered from one, so hero index 1 is the object hero_2; the message goes to
	/// that row's panel child with no argument.
	/// </summary>
	static void TapRow(int hero, string message) { GameObject.Find("hero_" + (hero + 1)).transform.Find("panel").SendMessage(message, (object)null); }

	[Fact]
	public void BuyLevelUpAndSelectAHero()
	{
		Open();
		TapRow(1, "HeroBuy");
		Tap("004_Charcter_Panel(Clone)", "Set_BuyChar_Yes");
		Saved();
		// The expected ruby total is 100 minus whatever DataManager lists as the price of hero 1.
		int price = DataManager.instance.Get_CharPrice(1);
		Assert.Equal(1, SaveLoad.instance.chr_buy[1]);
		Assert.Equal(100 - price, user.Ruby);
		Assert.Equal(100 - price, SaveLoad.instance.Load_Ruby());
		Assert.Equal(1, BaseGame.GetSelect_chr());

		TapRow(1, "levelbtnClick");
		Tap("20_chr_levelup", "LevelUp");
		Saved();
		Assert.Equal(2, SaveLoad.instance.chr_level[1]);
		Assert.Equal(DataManager.instance.Get_CharHP(1, 1), SaveLoad.instance.chr_hp[1]);
		Assert.Equal(10000 - DataManager.instance.Get_CharLevelUpPrice(1), user.Coin);
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());
		// A frame passes before the label is read, so the window's update has run once after the
		// level-up.
		EngineLoop.Run(1);
		Assert.Equal("2", GameObject.Find("20_chr_levelup").GetComponent<Hero_Detail_Info>()._leveltext.text);

		TapRow(0, "SelectbtnClick");
		Saved();
		Assert.Equal(0, BaseGame.GetSelect_chr());
		Assert.Equal(0, SaveLoad.instance.selectchr);
		NoErrors();
	}

	[Fact]
	public void TooFewRubiesOrGoldShowsTheEmptyPopupAndBuysNothing()
	{
		Open();
		// Heroes 7 and 6 are expected to cost more rubies and more gold, respectively, than the
		// player holds, which shows as the _ruby or _coin part of the popup.
		TapRow(7, "HeroBuy");
		Tap("004_Charcter_Panel(Clone)", "Set_BuyChar_Yes");
		EngineLoop.Run(2);
		menu_popup popup = GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>();
		Assert.Equal(0f, GameObject.Find("02_popup_empty").transform.localPosition.x);
		Assert.True(popup._ruby.activeSelf);
		Assert.Equal(0, SaveLoad.instance.chr_buy[7]);
		Assert.Equal(100, SaveLoad.instance.Load_Ruby());

		TapRow(6, "HeroBuy");
		Tap("004_Charcter_Panel(Clone)", "Set_BuyChar_Yes");
		EngineLoop.Run(2);
		Assert.True(popup._coin.activeSelf);
		Assert.Equal(0, SaveLoad.instance.chr_buy[6]);
		Assert.Equal(10000, SaveLoad.instance.Load_Gold());
		Assert.Equal(100, user.Ruby);
		NoErrors();
	}
}

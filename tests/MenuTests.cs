using UnityEngine;
using Xunit;
using static Panels;

public class MenuTests : SceneTest
{
	GameServer.User user;

	// Logs in and goes from the title to the main menu, as the player does.
	GameManager MainMenu(int chr = 0, int pet = 0)
	{
		user = Server().AddUser(androidMng.Instance.Get_UDID(), "player", 1);
		user.Ruby = 12;
		user.Coin = 10000;
		SignIn();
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
		EngineLoop.Run(3);
		return manager;
	}

	static void Tap(string obj, string message) { GameObject.Find(obj).SendMessage(message); }

	void Saved()
	{
		user.Save = null;
		RunUntil(() => user.Save != null);
	}

	[Fact]
	public void TheTitleLeadsToTheMainMenuWithTheSavedPlayer()
	{
		GameManager manager = MainMenu(2, 6);
		Assert.Equal(1, GameObject.Find("001_Title_Panel(Clone)").GetComponent<title_script>().title_text.spriteId);
		Assert.Equal(ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU, manager.GetCurSubMode());
		menu_top top = GameObject.Find("100_Top_Panel(Clone)").GetComponent<menu_top>();
		Assert.Equal("12", top.ruby_Label.text);
		Assert.Equal("10,000", top.gold_Label.text);
		menu_main main = GameObject.Find("002_Main_Panel(Clone)").GetComponent<menu_main>();
		Assert.Equal("hero_3", main.hero.spriteName);
		Assert.Equal("+5", main.paddle_count.text);
		Assert.True(main.friendsship_Obj.activeSelf);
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

		int price = DataManager.instance.Get_skillPrice(0, 1);
		Tap("0_main_item_button", "OnClick");
		Saved();
		Assert.Equal(2, SaveLoad.instance.chr_skill1_level);
		Assert.Equal(10000 - price, user.Coin);
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());

		Tap("018_Item_Panel(Clone)", "Shop_Item1");
		Tap("0_main_item_button", "OnClick");
		Saved();
		Assert.Equal(1, SaveLoad.instance.shopitem_buy[(int)SHOP_ITEM.ITEM_HEART]);
		Assert.Equal(10000 - price - DataManager.instance.Get_ItemPrice(0), user.Coin);
		Assert.Equal("1", GameObject.Find("itemheart_Icon").GetComponent<MenuItem_Icon>().m_count.text);

		Tap("018_Item_Panel(Clone)", "Shop_Item5");
		Tap("0_main_item_button", "OnClick");
		Saved();
		Assert.Contains(BaseGame.helper_number, new[] { 1, 3, 4 });
		Assert.Equal("helper_" + BaseGame.helper_number, GameObject.Find("2_1").GetComponent<MenuItem_Icon>().m_icon.spriteName);
		NoErrors();

		Tap("018_Item_Panel(Clone)", "Set_GameItem");
		Assert.Equal(4, SaveLoad.instance.Get_Paddle());
		RunUntil(() => manager.GetCurMainMode() == ChangeModeOption.MAIN_MODE.MODE_GAME);
	}

	[Fact]
	public void WithNoPaddleTheStartOpensTheNoPaddlePanel()
	{
		ItemPanel();
		GameManager manager = MainMenu();
		SaveLoad.instance.Set_Paddle(0, false);
		Tap("002_Main_Panel(Clone)", "StartButtonClick");
		EngineLoop.Run(3);
		Tap("018_Item_Panel(Clone)", "Set_GameItem");
		Assert.Equal(0f, GameObject.Find("013_NoPaddle_Panel(Clone)").transform.localPosition.x);
		EngineLoop.Run(120);
		Assert.NotEqual(ChangeModeOption.MAIN_MODE.MODE_GAME, manager.GetCurMainMode());
		NoErrors();
	}
}

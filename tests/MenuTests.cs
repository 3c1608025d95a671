using UnityEngine;
using Xunit;
using static Panels;

public class MenuTests : SceneTest
{
	[Fact]
	public void TheTitleLeadsToTheMainMenuWithTheSavedPlayer()
	{
		GameServer.User user = Server().AddUser(androidMng.Instance.Get_UDID(), "player", 1);
		user.Ruby = 12;
		user.Coin = 3456;
		SignIn();
		SaveLoad.instance.Set_LangCode((int)SaveLoad._eCountryCode.jp);
		SaveLoad.instance.Set_PreWeek(netManager.Instance.CalcWeek());
		SaveLoad.instance.selectchr = 2;
		SaveLoad.instance.selectpet = 6;
		BaseGame.SetSelect_chr(2);
		Title();
		MainPanel();
		GameManager manager = Menu(false);
		GameObject.Find("GameManager").SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.NULL));
		EngineLoop.Run(3);
		Assert.Equal(1, GameObject.Find("001_Title_Panel(Clone)").GetComponent<title_script>().title_text.spriteId);

		GameObject.Find("00_title_back").SendMessage("OnMouseUpAsButton");
		EngineLoop.Run(3);
		NoErrors();
		Assert.Equal(ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU, manager.GetCurSubMode());
		menu_top top = GameObject.Find("100_Top_Panel(Clone)").GetComponent<menu_top>();
		Assert.Equal("12", top.ruby_Label.text);
		Assert.Equal("3,456", top.gold_Label.text);
		menu_main main = GameObject.Find("002_Main_Panel(Clone)").GetComponent<menu_main>();
		Assert.Equal("hero_3", main.hero.spriteName);
		Assert.Equal("+5", main.paddle_count.text);
		Assert.True(main.friendsship_Obj.activeSelf);
		Assert.Equal(DataManager.instance.HeroMain_partnerpetIcon[2, 0], main.friendsship_icon.spriteName);
		NoErrors();
	}
}

/*
 * Boots the game through login and title with the popups and manager in place, then checks each
 * service against the test server and the log of platform calls. Each test that needs the server
 * sets it up and signs in before calling Boot.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Panels;

// Notice, review, forced update, the back key and exit, Google Play Games.
public class ServiceTests : SceneTest
{
	GameManager Boot()
	{
		LoadingIcon();
		Login();
		Title();
		Popups();
		return Manager().GetComponent<GameManager>();
	}

	[Fact]
	public void AfterTheLoginTheNoticeShowsTheImageAtTheServersAddress()
	{
		// A 4 by 2 PNG is written to the temp folder and its path served as the notice address, so
		// the panel's texture size shows that this image was loaded.
		string image = Path.Combine(Path.GetTempPath(), "notice.png");
		Texture2D texture = new Texture2D(4, 2, TextureFormat.RGB24, false);
		File.WriteAllBytes(image, texture.EncodeToPNG());
		Server().NotifyURL = image;
		SignIn();
		// Saving once puts data on the server before the game boots.
		Request(() => SaveLoad.instance.Save_Data(), h => netManager.Instance.onSaveData = h);
		Boot();
		RunUntil(() => GameObject.Find("220_Notice_panel(Clone)") != null && GameObject.Find("220_Notice_panel(Clone)").GetComponent<notice>().main.activeSelf);
		Texture shown = GameObject.Find("220_Notice_panel(Clone)").GetComponent<notice>().notice_image.mainTexture;
		Assert.Equal(4, shown.width);
		Assert.Equal(2, shown.height);
		NoErrors();
	}

	[Fact]
	public void ANewerServerVersionOpensTheUpdatePanelWhoseOkQuits()
	{
		// One version above the built-in one brings up the update panel.
		Server().Version = netManager.m_iCurVersion + 1;
		SignIn();
		Boot();
		RunUntil(() => GameObject.Find("201_UpdatePanel(Clone)") != null);
		EngineLoop.Run(1);
		Tap("201_UpdatePanel(Clone)", "btn_ok");
		// OK opens the store page and quits the application.
		Assert.Contains(log, l => l.StartsWith("Application.OpenURL market://"));
		Assert.True(EngineLoop.isQuit);
	}

	[Fact]
	public void TheReviewGivesFiveRubies()
	{
		Popups();
		BaseGame.isReview = true;
		MainMenu();
		Tap("reviewPanel", "btn_yes");
		Saved();
		Assert.Contains(log, l => l.StartsWith("Application.OpenURL market://"));
		// The review reward is 5 rubies on top of the 12 the menu starts with, and review is
		// marked 1.
		Assert.Equal(12 + 5, user.Ruby);
		Assert.Equal(1, SaveLoad.instance.review);
		RunUntil(() => GameObject.Find("reviewPanel") == null);
		NoErrors();
	}

	[Fact]
	public void TheBackKeyClosesTheNewestPanelThenOffersTheExit()
	{
		OptionPanel();
		Popups();
		MainMenu();
		Tap("002_Main_Panel(Clone)", "OptionButtonClick");
		EngineLoop.Run(1);
		// The first Escape closes only the option panel and must not open the exit panel; the
		// second, with no panel left, opens it.
		Input.PressKey(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.Null(GameObject.Find("007_Option_Panel(Clone)"));
		Assert.Null(GameObject.Find("211_ExitPanel"));

		Input.PressKey(KeyCode.Escape);
		EngineLoop.Run(2);
		Tap("211_ExitPanel", "On_Yes");
		Assert.True(EngineLoop.isQuit);
		NoErrors();
	}

	[Fact]
	public void GooglePlayGamesSignsInShowsAchievementsAndLeaderboardAndSignsOut()
	{
		Popups();
		MainMenu();
		// The panel is reopened from the main menu before each action.
		Tap("002_Main_Panel(Clone)", "OpenGPGS");
		EngineLoop.Run(1);
		Assert.True(Social.localUser.authenticated);
		Tap("207_gpgs_panel(Clone)", "Achievement");
		EngineLoop.Run(1);
		Tap("002_Main_Panel(Clone)", "OpenGPGS");
		EngineLoop.Run(1);
		Tap("207_gpgs_panel(Clone)", "Leaderboard");
		EngineLoop.Run(1);
		Tap("002_Main_Panel(Clone)", "OpenGPGS");
		EngineLoop.Run(1);
		Tap("207_gpgs_panel(Clone)", "SignOut");
		EngineLoop.Run(1);
		Assert.False(Social.localUser.authenticated);
		Assert.Null(GameObject.Find("207_gpgs_panel(Clone)"));
		Assert.Contains("PlayGamesPlatform.ShowAchievementsUI", log);
		Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI", log);
		NoErrors();
	}
}

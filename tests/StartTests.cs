/*
 * Checks start-up: mode changes through GameManager and the two splash scripts. The login and
 * title prefabs are given a z offset of 5, so the test can see that a new panel keeps that
 * position for one frame and is moved to the origin the next.
 */
using UnityEngine;
using Xunit;
using static Panels;

public class StartTests : SceneTest
{
	[Fact]
	public void ChangeModeInstantiatesThePanelAndInitializesItNextFrame()
	{
		GameObject login = Prefab("prefabs/000_Login_Panel", "LOGIN_PANEL");
		login.transform.localPosition = new Vector3(0, 0, 5);
		Title();
		((GameObject)Resources.Load("prefabs/001_Title_Panel")).transform.localPosition = new Vector3(0, 0, 5);
		GameManager manager = Manager().GetComponent<GameManager>();

		EngineLoop.Run(1);
		Assert.Equal(ChangeModeOption.MAIN_MODE.MODE_LOGIN, manager.GetCurMainMode());
		Assert.Equal(new Vector3(0, 0, 5), GameObject.Find("000_Login_Panel(Clone)").transform.position);
		EngineLoop.Run(1);
		Assert.Equal(Vector3.zero, GameObject.Find("000_Login_Panel(Clone)").transform.position);

		// Changing to the title mode destroys the login panel and creates the title panel, again
		// moved to the origin one frame later.
		GameObject.Find("GameManager").SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.NULL));
		EngineLoop.Run(1);
		Assert.Equal(ChangeModeOption.MAIN_MODE.MODE_TITLE, manager.GetCurMainMode());
		Assert.Null(GameObject.Find("000_Login_Panel(Clone)"));
		Assert.Equal(new Vector3(0, 0, 5), GameObject.FindGameObjectWithTag("TITLE_PANEL").transform.position);
		EngineLoop.Run(1);
		Assert.Equal(Vector3.zero, GameObject.FindGameObjectWithTag("TITLE_PANEL").transform.position);
		NoErrors();
	}

	[Fact]
	public void TheSplashScreensLoadTheNextScenes()
	{
		Obj(null, "splash", typeof(ralratia_splash_script));
		Obj(null, "logo", typeof(lormelin_slash_script));
		// One frame is enough for the first splash to load level 2, while the async load of level
		// 1 appears only after 100 more frames.
		EngineLoop.Run(1);
		Assert.Contains("Application.LoadLevel 2", log);
		Assert.DoesNotContain("Application.LoadLevelAsync 1", log);
		EngineLoop.Run(100);
		Assert.Contains("Application.LoadLevelAsync 1", log);
	}
}

/*
 * Drives the option panel from the main menu through Unity messages and checks each toggle against
 * the saved options, the music and effect state, the Facebook login and the language. Heard reads
 * two private SoundManager fields by reflection, so it reports only an effect requested in the
 * current frame. The single test taps in a fixed order: music off and on, effect and push off,
 * effect on, Facebook in and out, the how-to pages, then closing and reopening the panel to switch
 * language.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Panels;

public class OptionTests : SceneTest
{
	// The effect SoundManager plays in this frame.
	static bool Heard(CM_SOUND sound)
	{
		// If either field name is missing, GetField returns null and the chained GetValue call
		// throws.
		BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
		// The && short-circuits, so m_effect is read only while an effect is pending; Equals on
		// the enum is true only for a boxed value of the same enum type and value.
		return (bool)typeof(SoundManager).GetField("m_bEffectPlay", own).GetValue(BaseGame.sound) && sound.Equals(typeof(SoundManager).GetField("m_effect", own).GetValue(BaseGame.sound));
	}

	[Fact]
	public void OptionsToggleSoundsAndFacebookAndChangeTheLanguage()
	{
		OptionPanel();
		MainMenu();
		BaseGame.sound.Play_Music(CM_SOUND.MUSIC_GAME, true);
		Tap("002_Main_Panel(Clone)", "OptionButtonClick");
		EngineLoop.Run(1);
		// Before any language tap, only the Japanese cursor is rendered.
		Assert.True(GameObject.Find("08_lang_jp_cursor").GetComponent<tk2dButton>().renderer.enabled);
		Assert.False(GameObject.Find("08_lang_us_cursor").GetComponent<tk2dButton>().renderer.enabled);

		Tap("007_Option_Panel(Clone)", "Set_Music");
		// The first Set_Music tap stores 0 and stops the game music started above; the second
		// stores 1 and restarts it.
		Assert.Equal(0, SaveLoad.instance.option_sound);
		Assert.False(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.MUSIC_GAME));
		Tap("007_Option_Panel(Clone)", "Set_Music");
		Assert.Equal(1, SaveLoad.instance.option_sound);
		Assert.True(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.MUSIC_GAME));
		EngineLoop.Run(1);
		Tap("007_Option_Panel(Clone)", "Set_Effect");
		Tap("007_Option_Panel(Clone)", "Set_Push_Notify");
		Assert.Equal(0, SaveLoad.instance.option_effect);
		Assert.Equal(0, SaveLoad.instance.option_push);
		// With effects off, the tap must not register SOUND_ITEMSELECT; turning effects back on
		// makes the next tap play it.
		Assert.False(Heard(CM_SOUND.SOUND_ITEMSELECT));
		Tap("007_Option_Panel(Clone)", "Set_Effect");
		Assert.True(Heard(CM_SOUND.SOUND_ITEMSELECT));
		Tap("007_Option_Panel(Clone)", "Set_FacebookLogin");
		Assert.True(FB.IsLoggedIn);
		Tap("007_Option_Panel(Clone)", "Set_FacebookLogin");
		Assert.False(FB.IsLoggedIn);
		Tap("007_Option_Panel(Clone)", "viewHowTo");
		// viewHowTo slides the help page to x = 10, and nextHelp then hides the topic sprite.
		Assert.Equal(10f, GameObject.Find("howTo").transform.localPosition.x);
		Tap("007_Option_Panel(Clone)", "nextHelp");
		Assert.False(GameObject.Find("howTopic").GetComponent<tk2dSprite>().renderer.enabled);
		Tap("howTo", "CloseButtonClick");

		Tap("007_Option_Panel(Clone)", "CloseButtonClick");
		Saved();
		// Closing must both save and destroy the panel instance.
		Assert.Null(GameObject.Find("007_Option_Panel(Clone)"));

		GameObject main = GameObject.Find("002_Main_Panel(Clone)");
		Tap("002_Main_Panel(Clone)", "OptionButtonClick");
		EngineLoop.Run(1);
		Tap("007_Option_Panel(Clone)", "Set_Lang_US");
		Assert.Equal(0, GameObject.Find("001_Title_Panel(Clone)").GetComponent<title_script>().title_text.spriteId);
		Saved();
		// The language change is confirmed by a new main panel instance, compared by reference
		// with the one captured before the tap.
		RunUntil(() => GameObject.Find("002_Main_Panel(Clone)") != null && GameObject.Find("002_Main_Panel(Clone)") != main);
		Assert.Equal((int)SaveLoad._eCountryCode.en, SaveLoad.instance.Get_LangCode());
		NoErrors();
	}
}

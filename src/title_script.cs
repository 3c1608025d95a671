using UnityEngine;

/// <summary>
/// The title screen. Init shows the day or night background, scaled to the screen as the login
/// panel scales its own, and the title image of the saved language. A tap on the title
/// (00_title_back) asks GameManager for the main menu.
/// </summary>
public class title_script : MonoBehaviour
{
	public tk2dSprite title_back;
	public tk2dSprite title_text;

	public void Init()
	{
		// Daytime counts as 6:00 to 17:59 local time.
		if( System.DateTime.Now.Hour >= 6 && System.DateTime.Now.Hour < 18 )
			title_back.SetSprite("title_day");
		else
			title_back.SetSprite("title_night");

		float scaleY = (BaseGame.screenSize > 16) ? 1.185f : ((BaseGame.screenSize == 16) ? 1.105f : 1.0f);
		title_back.transform.localScale = (BaseGame.screenSize <= 13) ? new Vector3(1.12f, 1.0f, 1.0f) : new Vector3(1.0f, scaleY, 1.0f);

		tk2dButton button = GameObject.Find("00_title_back").GetComponent<tk2dButton>();
		button.targetObject = GameObject.FindGameObjectWithTag("GameController");
		button.messageName = "Set_MainMenu";

		Change_TitleImage2CountryCode();
	}

	// 언어별 타이틀, 없으면 영어
	void Change_TitleImage2CountryCode()
	{
		if( !title_text.SetSprite("title_" + SaveLoad.instance.Get_LangName()) )
			title_text.SetSprite("title_en");
	}
}

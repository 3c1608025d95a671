/*
 * Fills a ranking detail panel with a player's name, level, score, hero, pet and flag texture. It
 * then picks which share button to offer and shows the panel. Closing destroys the panel object.
 */
using UnityEngine;

public class RankDetailInfo : MonoBehaviour {

	public UITexture _texFlag;
	
	public UILabel _userLevel;
	public UILabel _userBestScore;
	public UILabel _userNickName;
	
	public UISprite _userHero;
	public UISprite _userPet;
	
	public GameObject _shareBtn;
	public GameObject _FBshareBtn;
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void Show_panel(string nickname, string level, string score, string hero, string pet, Texture tex, bool share)
	{
		_userNickName.text = nickname;
		_userLevel.text = level;
		_userBestScore.text = score;
		_userHero.spriteName = hero;
		_userHero.MakePixelPerfect();
		_userPet.spriteName = pet;
		_userPet.MakePixelPerfect();
		_texFlag.mainTexture = tex;

		// Share buttons: none when share is false, the Facebook button when logged in to Facebook,
		// otherwise the plain share button.
		if(!share)
		{
			_shareBtn.SetActive(false);			
			_FBshareBtn.SetActive(false);			
		}
		else if(FB.IsLoggedIn)
		{
			_shareBtn.SetActive(false);			
			_FBshareBtn.SetActive(true);
		}
		else
		{
			_shareBtn.SetActive(true);			
			_FBshareBtn.SetActive(false);			
		}		

		Util.Move_Panel (gameObject, true);
		// Close is registered as the cancel handler here and removed in Close.
		androidMng.Instance.Insert_ProcCancel (gameObject, "Close");
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Close ();
	}
	
	void Close()
	{
		Util.Move_Panel (gameObject, false);
		androidMng.Instance.Delete_ProcCancel ();

		// Once destroyed, this instance cannot be shown again.
		Destroy(gameObject);
	}

	void Set_Shared()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Util.Shared_picture ();
	}
	
	void Set_FBShared()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		// Shares the score as it appears in the label text.
		Util.FBShared_Score (_userBestScore.text);
	}
}

/*
 * Shows a detail window for one hero, with its level, current and next-level HP and skill values,
 * purchase or level-up controls, grade, name, skill icons and partner pet. Show(int) opens the
 * panel, registers Close with androidMng, records the hero index and level, and draws once. Close
 * hides the panel and removes the registration. While an index is set, Update polls the saved
 * purchase state and level and redraws through SetInfo when either changes. Buy and level-up
 * clicks are sent as messages with the hero index to the object tagged GAME_HERO_PANEL.
 */
using UnityEngine;

public class Hero_Detail_Info : MonoBehaviour
{
	public UISprite  _herosprite;
	public UISprite  _heroMainSkill_Icon;
	public UISprite  _gradesprite;
	public UISprite  _nameTxtSpr;
	public UISprite  _levelslider;
	public UISprite _friendspet;
	public UISprite _skillicon1;
	public UISprite _skillicon2;


	public tk2dTextMesh _hpvalue1text;
	public tk2dTextMesh _hpvalue2text;
	public tk2dTextMesh _leveltext;
	public tk2dTextMesh _skillvalue1text;
	public tk2dTextMesh _skillvalue2text;

	public UILabel _levelupprice;
	public UILabel _buyprice;
	public UISprite _buy_Icon;
	
	public GameObject _buyButton;
	public GameObject _levelupButton;
	public GameObject _levelupDone;
	public GameObject _levelupNextHP;
	public GameObject _levelupNextSKILL;
	
	/// <summary>
	/// Hero_index stays -1 until Show(int) runs, which keeps Update idle.
	/// </summary>
	int Hero_index = -1;
	/// <summary>
	/// pre_state and preHero_level cache the saved purchase state and level last drawn, and Update
	/// compares against them.
	/// </summary>
	int pre_state = 0;
	int preHero_index = -1;
	
	int Hero_level = -1;
	int preHero_level = -1;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Hero_index < 0)
			return;
		
		// pre_state is refreshed inside SetInfo. The level cache is refreshed below before the
		// redraw, because SetInfo reads preHero_level.
		if (pre_state != SaveLoad.instance.chr_buy [Hero_index])
		{
			SetInfo();
			return;
		}
		
		if (preHero_level != SaveLoad.instance.chr_level [Hero_index])
		{
			preHero_level =  SaveLoad.instance.chr_level [Hero_index];
			SetInfo();
			return;
		}
	}
	
	public void SetInfo()
	{
		_leveltext.text = preHero_level+"";
		_leveltext.Commit();
		
		if (preHero_level == 1) {
			_levelslider.fillAmount = 0.13f;
		} else if (preHero_level == 2) {
			_levelslider.fillAmount = 0.26f;
		} else if (preHero_level == 3) {
			_levelslider.fillAmount = 0.38f;
		} else if (preHero_level == 4) {
			_levelslider.fillAmount = 0.50f;
		} else if (preHero_level == 5) {
			_levelslider.fillAmount = 0.63f;
		} else if (preHero_level == 6) {
			_levelslider.fillAmount = 0.76f;
		} else if (preHero_level == 7) {
			_levelslider.fillAmount = 0.89f;
		} else if (preHero_level == 8) {
			_levelslider.fillAmount = 1.0f;
		}
		
		
		// The purchase-state switch below runs afterwards and may set this object again, so its
		// choice is the one that stays.
		if (Hero_index == 0) 
		{
			_levelupNextSKILL.SetActive (false);
		}
		else
		{
			_levelupNextSKILL.SetActive (true);
		}

		_skillvalue1text.text = heroMainSkillValue(preHero_level);
		
		_hpvalue1text.text =  DataManager.instance.Get_CharHP(Hero_index , preHero_level) + "";
		
		pre_state = SaveLoad.instance.chr_buy [Hero_index];
		
		switch (pre_state)
		{
		case 0: 
		{
			_buyButton.SetActive (true);
			
			_levelupButton.SetActive (false);
			_levelupDone.SetActive (false);
			_levelupNextHP.SetActive (false);
			_levelupNextSKILL.SetActive (false);

			// Index 6 is priced in gold with a coin icon, and every other hero in rubies.
			if (Hero_index == 6)
			{
				_buy_Icon.spriteName = "coin_sm_1";
				_buyprice.text = ""+ DataManager.instance.Get_CharPrice_gold(Hero_index).ToString("#,#");
			}
			else
			{
				_buy_Icon.spriteName = "ruby_sm_1";
				_buyprice.text = ""+ DataManager.instance.Get_CharPrice(Hero_index).ToString("#,#");
			}
			break;
		}
		case 1:
		{
			_buyButton.SetActive (false);
			
			//마지막 레벨.
			if (preHero_level > 7)
			{
				_levelupButton.SetActive (false);
				_levelupDone.SetActive (true);
				
				_levelupNextHP.SetActive (false);
				_levelupNextSKILL.SetActive (false);
			}
			else
			{
				_levelupprice.text = ""+ DataManager.instance.Get_CharLevelUpPrice(Hero_index).ToString("#,#");
				
				_levelupNextHP.SetActive (true);
				_levelupNextSKILL.SetActive (true);
				_levelupButton.SetActive (true);
				_levelupDone.SetActive (false);
				//변화된 스킬.
				
				_skillvalue2text.text = heroMainSkillValue(preHero_level+1);

				//변화된 HP
				_hpvalue2text.text = DataManager.instance.Get_CharHP( Hero_index, preHero_level+1) + "";
			}
			break;
		}
		}
		
		_skillicon1.spriteName = DataManager.instance.Get_heroSkillicon(Hero_index);
		_skillicon1.MakePixelPerfect ();
		_skillicon2.spriteName = DataManager.instance.Get_heroSkillicon(Hero_index);
		_skillicon2.MakePixelPerfect ();

		// Commit applies the new text to the tk2d meshes. The second values are committed even
		// when this call did not change them.
		_hpvalue1text.Commit();
		_hpvalue2text.Commit();
		_skillvalue1text.Commit();
		_skillvalue2text.Commit();
		
		_herosprite.spriteName = "hero_" + (Hero_index+1);
		_herosprite.MakePixelPerfect();
		
		//grade
		_gradesprite.spriteName = "grade_sm_" + DataManager.instance.Get_CharGrade(Hero_index);
		_gradesprite.MakePixelPerfect();
		
		//기본스킬1
		_heroMainSkill_Icon.spriteName = "txt_hero_skillexp_" + (Hero_index+1) + "_kr";
		_heroMainSkill_Icon.MakePixelPerfect();
		
		//이름 spr
		_nameTxtSpr.spriteName = "hero_"+(Hero_index+1)+"_1_en";
		_nameTxtSpr.MakePixelPerfect();
		
		//guardian
		_friendspet.spriteName = "pet_" + ( DataManager.instance.HeroMain_partnerpet[Hero_index, 0]+1);
		_friendspet.MakePixelPerfect();
	}
	
	public void Show ()
	{
		Util.Move_Panel(this.gameObject, true);
		// Registers this object with androidMng under the method name Close, and Close deletes
		// that registration when the panel hides.
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Close");
	}
	
	public void Show (int _index)
	{
		Show();
		
		// The index and level are set after the panel moves in, then SetInfo draws with the saved
		// level.
		Hero_index = _index;
		preHero_level = SaveLoad.instance.chr_level [Hero_index];
		SetInfo();
	}
	public void Close()
	{
		Util.Move_Panel(this.gameObject, false);
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
	}
	
	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Close();
	}
	
	void HeroBuy()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject goWindow = GameObject.FindGameObjectWithTag("GAME_HERO_PANEL");
		goWindow.SendMessage ("Set_PopupBuyHero", Hero_index);
	}
	
	void LevelUp()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject goWindow = GameObject.FindGameObjectWithTag("GAME_HERO_PANEL");
		goWindow.SendMessage ("Set_SelectLevelUp", Hero_index);
	}


	string heroMainSkillValue(int level)
	{
		string sValue = string.Empty;
		// Every case, including default, makes the same get_MainSkill call, so the grouping does
		// not change the result.
		switch (Hero_index)
		{
		default:
		case (int)CHR_KIND.MALE0:
		case (int)CHR_KIND.ANDROID:
		case (int)CHR_KIND.GHOST:
			sValue = (DataManager.instance.get_MainSkill(Hero_index, level)).ToString();
			
			break;
		case (int)CHR_KIND.ROBOT:
		case (int)CHR_KIND.BEE:
		case (int)CHR_KIND.FAIRY:
			sValue = (DataManager.instance.get_MainSkill(Hero_index, level)).ToString();
			
			break;
			
		}		

		return sValue;
	}

}

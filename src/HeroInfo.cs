/*
 * Shows one hero's card in the hero list and keeps it current by polling. SetInfo(CHR_KIND) fixes
 * which hero the card shows. Each frame, Update compares the selected hero, the shown type and
 * that hero's saved level with cached copies, and calls SetInfo() when any of them differ.
 * SetInfo() fills the sprites, level text, slider, skill and HP values, then picks the buy, select
 * or in-use controls from the saved purchase state.
 */
using UnityEngine;

public class HeroInfo : MonoBehaviour
{
	public GameObject buy_ruby_btn;
	public GameObject buy_gold_btn;
	public GameObject select_btn;
	public GameObject inuse;
	public UILabel gold;
	public UILabel ruby;
	public GameObject obj;
	public GameObject myteryobj;

    public UISprite m_background;
	public UISprite m_hero;
	public UISprite m_herograde;
	public UISprite m_heroskill_icon;
    public UILabel m_level;
    public UILabel m_SkillValue;
	public UILabel m_HPValue;
    public UISprite m_levelslider;
    public UISprite m_heroName;
	public UISprite m_Mysteryhero;
	public UISprite m_LabelSelected;
	public UISprite m_LabelUsed;
	public UISprite _skillicon;

    /// <summary>
    /// m_pretype holds the last type drawn, so Update notices when m_type is changed directly.
    /// </summary>
    public CHR_KIND m_pretype = CHR_KIND.MAX;
    public CHR_KIND m_type = CHR_KIND.MAX;
    int pre_hero = -1;
    int prelevel = 0;
 
    // Use this for initialization
    void Start ()
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only the first mismatch is handled each frame. The other caches are not updated here, so
        // a second mismatch causes another SetInfo on a later frame.
        if (pre_hero != BaseGame.GetSelect_chr())
        {
            pre_hero = BaseGame.GetSelect_chr();
            SetInfo();
        }
        else if (m_pretype != m_type)
        {
            m_pretype = m_type;
            SetInfo();
        }
        else if (prelevel != SaveLoad.instance.chr_level [(int)m_type])
        {
            prelevel =  SaveLoad.instance.chr_level [(int)m_type];
            SetInfo();
        }
    }

    public void SetInfo(CHR_KIND herotype)
    {
        m_type = herotype;
		prelevel = SaveLoad.instance.chr_level[(int)m_type];
        SetInfo();
    }

	public void SetInfo() 
	{
		// Types 8 and above show the mystery card, hide obj and skip the rest. The sprite suffix
		// works out to type+1, e.g. type 8 gives buy_hero_9.
		if ((int)m_type >= 8)
		{
			myteryobj.SetActive(true);
			m_Mysteryhero.spriteName = "buy_hero_" + (((int)m_type) - 8+9);
			obj.SetActive(false);
			return;
		}
		m_level.text = prelevel.ToString();
		
		// Levels 1 to 8 map to fixed fill fractions, with 8 full. Any other level leaves the
		// slider's previous fill.
		if (prelevel == 1) 
		{
			m_levelslider.fillAmount = 0.13f;
		}
		else if (prelevel == 2) 
		{
			m_levelslider.fillAmount = 0.26f;
		}
		else if (prelevel == 3) 
		{
			m_levelslider.fillAmount = 0.38f;
		}
		else if (prelevel == 4) 
		{
			m_levelslider.fillAmount = 0.50f;
		}
		else if (prelevel == 5) 
		{
			m_levelslider.fillAmount = 0.63f;
		}
		else if (prelevel == 6) 
		{
			m_levelslider.fillAmount = 0.76f;
		}
		else if (prelevel == 7) 
		{
			m_levelslider.fillAmount = 0.89f;
		}
		else if (prelevel == 8) 
		{
			m_levelslider.fillAmount = 1.0f;
		}
		
		m_hero.spriteName = "buy_hero_" + (((int)m_type)+1);
		m_hero.MakePixelPerfect();
		
		m_herograde.spriteName = "grade_sm_" + DataManager.instance.Get_CharGrade((int)m_type);
		m_herograde.MakePixelPerfect();

		m_heroskill_icon.spriteName = "txt_hero_skillexp_" + ((int)m_type+1) + "_kr";
		m_heroskill_icon.MakePixelPerfect();
		
		m_heroName.spriteName = "hero_"+((int)m_type+1)+"_1_en";
		m_heroName.MakePixelPerfect();

		_skillicon.spriteName = DataManager.instance.Get_heroSkillicon( ((int)m_type));
		_skillicon.MakePixelPerfect();
		
        // Type 0 always shows a skill value of 0 without asking DataManager.
        if ((int)m_type == 0)
        {
            m_SkillValue.text = "0";
        }
		else
        {
            m_SkillValue.text = DataManager.instance.get_MainSkill((int)m_type, prelevel) + "";

        }

		m_HPValue.text =  DataManager.instance.Get_CharHP((int)m_type, prelevel) + "";

		
		// State 0 shows a price and a buy button, and state 1 shows the select or in-use controls.
		// Any other value leaves all four controls as they were.
		int CharState = SaveLoad.instance.chr_buy[(int)m_type];
		switch (CharState)
		{
		case 0:
			{
				select_btn.SetActive(false);
				inuse.SetActive(false);
				int price = 0;
				if (m_type == CHR_KIND.ANDROID)
				{
					price = DataManager.instance.Get_CharPrice_gold((int)m_type);
					buy_ruby_btn.SetActive(false);
					buy_gold_btn.SetActive(true);
					// The #,# format groups thousands, so 1500 becomes 1,500, while a price of 0
					// formats as an empty string.
					gold.text = price.ToString("#,#");
				}
				else
				{
					price = DataManager.instance.Get_CharPrice((int)m_type);
					buy_ruby_btn.SetActive(true);
					buy_gold_btn.SetActive(false);
					ruby.text = price.ToString("#,#");
				}
				break;
			}
		case 1:
			buy_ruby_btn.SetActive(false);
			buy_gold_btn.SetActive(false);
			if (BaseGame.GetSelect_chr() == (int)m_type)
			{
				inuse.SetActive(true);
				select_btn.SetActive(false);

				// Falls back to the _en sprite when the atlas has no sprite for the current
				// language name.
				UIAtlas.Sprite sprb = m_LabelUsed.atlas.GetSprite("but_text_use_"+ SaveLoad.instance.Get_LangName());
				if(sprb==null) 
				{
					m_LabelUsed.spriteName = "but_text_use_en";
				}
				else
				{
					m_LabelUsed.spriteName = "but_text_use_"+ SaveLoad.instance.Get_LangName();
				}
				m_LabelUsed.MakePixelPerfect();
			}
			else
			{
				inuse.SetActive(false);
				select_btn.SetActive(true);

				
				// Same language fallback as the in-use label.
				UIAtlas.Sprite spra = m_LabelSelected.atlas.GetSprite("but_txt_select_"+ SaveLoad.instance.Get_LangName());
				if(spra==null) 
				{
					m_LabelSelected.spriteName = "but_txt_select_en";
				}
				else
				{
					m_LabelSelected.spriteName = "but_txt_select_"+ SaveLoad.instance.Get_LangName();
				}
				m_LabelSelected.MakePixelPerfect();



			}
			break;
		}
	}

	void SelectbtnClick(GameObject btn)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		GameObject goWindow = GameObject.FindGameObjectWithTag("GAME_HERO_PANEL");
		goWindow.SendMessage("Set_SelectCharecter", (int)m_type);
		// Redraws right away instead of waiting for Update to see a changed selection.
		SetInfo();
	}

	void levelbtnClick(GameObject btn)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		// Looks the window up by exact object name, so an object with that name carrying
		// Hero_Detail_Info must exist.
		GameObject goWindow = GameObject.Find("20_chr_levelup");
		goWindow.GetComponent<Hero_Detail_Info>().Show((int)m_type);
	}

	void HeroBuy()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject goWindow = GameObject.FindGameObjectWithTag("GAME_HERO_PANEL");
		goWindow.SendMessage("Set_PopupBuyHero", (int)m_type);
	}


}

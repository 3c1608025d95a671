/*
 * Drives the pre-game shop screen, where the player picks a skill to upgrade or an item to buy,
 * pays in gold, and starts a run or goes back to the main menu. Exactly one of m_selectSkill and
 * m_selectItem is active at a time; the Shop_Skill and Shop_Item handlers go through Set_GameSkill
 * or Set_SelectItem, which fill in the shared labels, point the action button at Set_UpgradeSkill,
 * Set_BuyItem or finished, and move the highlight. A purchase spends gold first, then sends a buy
 * message to the server. Its reply triggers a save, and the save reply closes the popups and
 * disconnects. Init must run before the start or cancel paths, because they message the controller
 * it finds.
 */
using System;
using UnityEngine;

public class menu_item : MonoBehaviour
{
	/// <summary>
	/// Icon objects set in the inspector; Update_Select_Icon makes select_Icon a child of whichever
	/// one matches the current skill or item.
	/// </summary>
	public GameObject hunter_Icon;
	public GameObject stamina_Icon;
	public GameObject life_Icon;
	public GameObject block_Icon;
	public GameObject skill_Icon;
	public GameObject itemheart_Icon;
	public GameObject itemfire_Icon;
	public GameObject itemstar_Icon;
	public GameObject iteminchworm_Icon;
	public GameObject itemmystery_Icon;
	public GameObject itemshowtime_Icon;
	public GameObject itemrevival_Icon;
	/// <summary>
	/// Highlight frame that is reparented and rescaled onto the chosen icon; its parent's
	/// MenuItem_Icon is the source of what the detail view shows.
	/// </summary>
	public GameObject select_Icon;
	/// <summary>
	/// The MenuItem_Icon on this object's parent copies the type, level and item of the highlighted
	/// icon, so it shows the current choice.
	/// </summary>
	public GameObject selected_Icon;
	/// <summary>
	/// Receives the helper icon after the mystery item rolls a helper.
	/// </summary>
	public GameObject MainSelected_Icon;
	/// <summary>
	/// Price label and coin sprite; both are hidden once a skill is at its cap and shown again for
	/// any item or any skill below its cap.
	/// </summary>
	public UILabel _itempricetext;
	public UISprite item_coin_img;
	
	/// <summary>
	/// Set only by Init (found by the GameController tag); SendMessage on it throws while it is
	/// still null.
	/// </summary>
	private GameObject mGameController = null;
	
	/// <summary>
	/// The selection is exclusive: Set_GameSkill clears m_selectItem and Set_SelectItem sets
	/// m_selectSkill to NULL, so Update_Select_Icon and the price code react to only one of them.
	/// </summary>
	private MENU_SKILL m_selectSkill;
	private SHOP_ITEM m_selectItem = SHOP_ITEM.ITEM_NULL;
	private Vector3[] _selectpos = new Vector3[]
		{
		new Vector3(-224f,52f,-2f),
		new Vector3(-76f,52f,-2f),
		new Vector3(72f,52f,-2f),
		new Vector3(220f,52f,-2f),
		new Vector3(-224f,-118f,-2f),
		new Vector3(220f,-118f,-2f),
		new Vector3(72f,-118f,-2f),
		new Vector3(-76f,-118f,-2f),
		new Vector3(-224f,-250f,-2f),
		new Vector3(-76f,-250f,-2f),
		new Vector3(72f,-250f,-2f),
		new Vector3(220f,-250f,-2f)};
	
	/// <summary>
	/// Cleared when the selected skill is already at its cap; Set_UpgradeSkill charges gold only
	/// while it is true.
	/// </summary>
	private bool _buyflag = true;
	
	/// <summary>
	/// Init_GameItem compares this with the current character before it clears the selection.
	/// </summary>
	private int prev_selectchar  = -1;

	void Start ()
	{
		// Runs once when the component starts: it resets the fireball counter and sets timeScale
		// back to 1 so a pause from earlier play does not freeze this screen.
		BaseGame.SetFireball_count(0);
		Time.timeScale = 1.0f;
	}

    //cancel 비르품 누르면 화면 끄기
    void CloseButtonClick()
    {
        // The close button takes the same path as the Android cancel key, with a click sound
        // added.
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

        Set_Mainmenu();
    }
    //cancel key 호출
    void Set_Mainmenu()
    {
        // Tells the controller to switch to the title's main-menu submode, then slides this panel
        // out.
        mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU));

        Util.Move_Panel(this.gameObject, false);
    }
    //start 비르품 누르면 화면 끄기
    void Set_GameItem ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		
		// The run starts only if Use_Paddle(1) returns true; if not, the controller shows its
		// no-paddle message and the shop stays open.
		if ( SaveLoad.instance.Use_Paddle(1) == true )
		{	
			//BreakBlockNum Reset
			SaveLoad.instance.Set_BreakBlockNum(0);
			// Per-run counters go back to zero before loading, so a new run does not carry over
			// the counts from the last one.
			BaseGame.iShowTimeCount 		= 0; 
			BaseGame.iUseShowTimeItemCount  = 0;

			BaseGame.sound.Play_OneShot(CM_SOUND.SFX_STARTBUTTON);
		
			mGameController.SendMessage("ShowLoadingPannel");
			
			// Pet 18 gives a bonus when a run starts: its stat for the pet's current level is cut
			// to an int and added as treasure, so a stat of 150.7 adds 150.
			if ( SaveLoad.instance.selectpet == 18 ) {
				float _gold = DataManager.instance.Get_PetStat( 18, SaveLoad.instance.pet_level[18] );
				SaveLoad.instance.Plus_Treasure( (int)_gold );
			}

            Util.Move_Panel(this.gameObject, false);

            androidMng.Instance.DeleteAll_ProcCancel();// 현 화면 켜지면 현 화면에서 쓰이던 cancel key를 제거함
        }
		else
		{
			mGameController.SendMessage("Show_NoPaddle");


		}	
	}
	
	/// <summary>
	/// Has to run before Show_GameItem or any button handler that messages mGameController.
	/// </summary>
	public void Init ()
	{
		mGameController = GameObject.FindGameObjectWithTag("GameController");
	}
	
	/// <summary>
	/// Order matters: Init_GameItem fills the detail view with a default skill before the panel
	/// slides in, and the cancel key is registered last so that it closes this screen.
	/// </summary>
	public void Show_GameItem ()
	{
		Init_GameItem();
		
		
		Init_MenuItem();
		
		
		Util.Move_Panel(this.gameObject.name, true);
		
		// A nonzero helper_number means a helper is already chosen, so the mystery slot shows that
		// helper and is locked.
		if ( BaseGame.helper_number != 0 )
		{
			Set_RandomBox();
		}

        androidMng.Instance.Insert_ProcCancel(this.gameObject, "Set_Mainmenu"); // 켜지면 이 화면에서 쓰이는 cancel key를 추가함
    }

    void Hide_GameItem ()
	{
		Util.Move_Panel(this.gameObject.name, false);
	}
	
	void Show_Popup ()
	{
		Util.Move_Panel("100_buyitem_panel", true);
	}
	
	void Hide_Popup ()
	{
		Util.Move_Panel("100_buyitem_panel", false);
	}
	
	void Show_Popup_Buy ()
	{
		Util.Move_Panel("18_popup_buy", true);
		Util.Move_Panel("18_popup_levelup", false);
	}
	
	void Hide_Popup_Buy ()
	{
		Util.Move_Panel("18_popup_buy", false);
	}
	
	void Show_Popup_LevelUp ()
	{
		Util.Move_Panel("18_popup_levelup", true);
		Util.Move_Panel("18_popup_buy", false);
	}
	
	void Hide_Popup_LevelUp ()
	{
		Util.Move_Panel("18_popup_levelup", false);
	}
	
	
	
	/// <summary>
	/// Registers four menu item entries with Util_Game each time the shop opens.
	/// </summary>
	private void Init_MenuItem ()
	{
		Util_Game.Add_MenuItemIdex(MENU_ITEM.MULTY);
		Util_Game.Add_MenuItemIdex(MENU_ITEM.FIRE);
		Util_Game.Add_MenuItemIdex(MENU_ITEM.GUNE);
		Util_Game.Add_MenuItemIdex(MENU_ITEM.MAGNETIC);
	}
	
	/// <summary>
	/// Uses the sprite for the current language and falls back to the English one when the atlas
	/// has no sprite by that name, then resizes it to its pixel size.
	/// </summary>
	private void setStartButtonLangTxt(){
		UISprite start_txt = GameObject.Find("11_main_start_txt").GetComponent<UISprite>();
		
		start_txt.spriteName = "but_txt_start_" + SaveLoad.instance.Get_LangName();
		UIAtlas.Sprite lang = start_txt.atlas.GetSprite(start_txt.spriteName);
		
		if ( lang == null ) {
			start_txt.spriteName = "but_txt_start_en";
		}
		
		start_txt.MakePixelPerfect();
	}
	
	/// <summary>
	/// Changes which method the shared action button calls: Set_UpgradeSkill, Set_BuyItem or
	/// finished.
	/// </summary>
	private void setUpgradeButtonMessage(string str){
		UIButtonMessage msg2 = GameObject.Find("0_main_item_button").GetComponent<UIButtonMessage>();
		msg2.functionName = str;
	}
	
	/// <summary>
	/// n picks the label: 0 means upgrade, 1 means done and also disables the button's UIButton
	/// component, 2 means buy. Each label falls back to English when the language sprite is
	/// missing.
	/// </summary>
	private void setUpgradeButtonLangTxt(int n){
		UISprite upgrade_txt = GameObject.Find("0_main_item_button_txt").GetComponent<UISprite>();
		UIButton comp3 = GameObject.Find("0_main_item_button").GetComponent<UIButton>();
		if ( n == 0 ) {
			upgrade_txt.spriteName = "but_txt_upgrade_" + SaveLoad.instance.Get_LangName();
			
			UIAtlas.Sprite lang = upgrade_txt.atlas.GetSprite(upgrade_txt.spriteName);
			
			if ( lang == null ){
				upgrade_txt.spriteName = "but_txt_upgrade_en";
			}
			
			upgrade_txt.MakePixelPerfect();
		}else if ( n == 1 ) {
			comp3.enabled = false;
			
			upgrade_txt.spriteName = "but_txt_done_" + SaveLoad.instance.Get_LangName();
			
			UIAtlas.Sprite lang = upgrade_txt.atlas.GetSprite(upgrade_txt.spriteName);
			
			if ( lang == null ){
				upgrade_txt.spriteName = "but_txt_done_en";
			}
			
			upgrade_txt.MakePixelPerfect();
		}else if ( n == 2 ) {
			upgrade_txt.spriteName = "but_txt_buy_" + SaveLoad.instance.Get_LangName() + "_1";
			
			UIAtlas.Sprite lang = upgrade_txt.atlas.GetSprite(upgrade_txt.spriteName);
			
			if ( lang == null ){
				upgrade_txt.spriteName = "but_txt_buy_en_1";
			}
			
			upgrade_txt.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// The selection is cleared only when the character differs from prev_selectchar. The view
	/// always opens on STRENGTH afterwards, and Set_GameSkill sets m_selectSkill and clears
	/// m_selectItem again.
	/// </summary>
	private void Init_GameItem ()
	{
if(prev_selectchar != BaseGame.GetSelect_chr() )
{
		m_selectSkill = MENU_SKILL.NULL;
				
		m_selectItem = SHOP_ITEM.ITEM_NULL;	
}

		
		Set_GameSkill(MENU_SKILL.STRENGTH);

		setStartButtonLangTxt();
	}
	
	
	//-----------------------------------------------------------------------------------
	
	private void Shop_Skill1 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_GameSkill(MENU_SKILL.STRENGTH);
	}
	
	private void Shop_Skill2 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_GameSkill(MENU_SKILL.STAMINA);
	}
	
	private void Shop_Skill3 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_GameSkill(MENU_SKILL.HUNTER);
	}
	
	/// <summary>
	/// The fourth skill depends on the character: indices 0 to 7 each map to their own skill, and
	/// any other index falls back to ADDBONUS.
	/// </summary>
	private void Shop_Skill4 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		switch ( BaseGame.GetSelect_chr() )
		{
			case 0:
				Set_GameSkill(MENU_SKILL.LUCKY);
				break;
				
			case 1:
				Set_GameSkill(MENU_SKILL.EXP);
				break;
				
			case 2:
				Set_GameSkill(MENU_SKILL.MAGNETIC);
				break;
				
			case 3:
				Set_GameSkill(MENU_SKILL.COIN);
				break;
				
			case 4:
				Set_GameSkill(MENU_SKILL.REVIVAL);
				break;
				
			case 5:
				Set_GameSkill(MENU_SKILL.ADDBONUS);
				break;
							
			case 6:
				Set_GameSkill(MENU_SKILL.LAZER);
				break;
							
			case 7:
				Set_GameSkill(MENU_SKILL.LEVELBONUS);
				break;
							
			default:
				Set_GameSkill(MENU_SKILL.ADDBONUS);
				break;
		}
	}
	
	/// <summary>
	/// Has an empty body, so this message does nothing.
	/// </summary>
	private void Shop_Skill5 ()
	{
	}
	
	//-----------------------------------------------------------------------------------
	
	private void Shop_Item1 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_HEART);
	}
	
	private void Shop_Item2 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_INCHWORM);
	}
	
	private void Shop_Item3 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_STAR);
	}
	
	private void Shop_Item4 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_FIRE);
	}
	
	private void Shop_Item5 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_MYSTERY);
	}
	
	private void Shop_Item6 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_SHOWTIME);
	}
	
	private void Shop_Item7 ()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		
		Set_SelectItem(SHOP_ITEM.ITEM_REVIVAL);
	}
	
	/// <summary>
	/// Has an empty body, so this message does nothing.
	/// </summary>
	private void Shop_Item8 ()
	{
	}
	
	//-----------------------------------------------------------------------------------
	
	private string Get_ShopSkillName (MENU_SKILL _skill)
	{
		int temp = (int)_skill;
		
		string[] itemName = new string[11]{"item_life_", "item_stamina_", "hunter", "hero_skill_1_2", "hero_skill_2_2", "hero_skill_3_2", "hero_skill_4_2", "hero_skill_5_2", "hero_skill_6_2", "hero_skill_7_2", "hero_skill_8_2"};
		
		return itemName[temp - 1];
	}
	
	/// <summary>
	/// Looks up a price by category and level in DataManager: HUNTER uses category 3, BLOCK uses 5,
	/// the eight character skills use 4, and every other skill, including STRENGTH and STAMINA,
	/// uses 0.
	/// </summary>
	private int Get_ShopSkillPrice (int _level)
	{
		int tempLevel = _level;

		int tempSkill = 0;
		
		if ( m_selectSkill == MENU_SKILL.HUNTER )
		{
			tempSkill = 3;
		}
		else if ( m_selectSkill == MENU_SKILL.BLOCK )
		{
			tempSkill = 5;
		}
		else if ( m_selectSkill == MENU_SKILL.LUCKY ||
				m_selectSkill == MENU_SKILL.EXP ||
				m_selectSkill == MENU_SKILL.MAGNETIC ||
				m_selectSkill == MENU_SKILL.COIN ||
				m_selectSkill == MENU_SKILL.REVIVAL ||
					m_selectSkill == MENU_SKILL.ADDBONUS ||
					m_selectSkill == MENU_SKILL.LAZER ||
					m_selectSkill == MENU_SKILL.LEVELBONUS){
			tempSkill = 4;
		}

		int temp = DataManager.instance.Get_skillPrice(tempSkill, tempLevel);

		return temp;
	}
	
	private int Get_ShopItemPrice (SHOP_ITEM _item)
	{
		int temp = (int)_item;
		
		int price = DataManager.instance.Get_ItemPrice(temp);
		
		return price;
	}

	/// <summary>
	/// Fills the detail view for a skill. Below the cap it shows the next level, the price and an
	/// upgrade button; at the cap it shows the current level, hides the price and sets the button
	/// to done.
	/// </summary>
	private void Set_GameSkill (MENU_SKILL _skill)
	{
		setUpgradeButtonLangTxt(0);
		
		m_selectSkill = _skill;
		
		m_selectItem = SHOP_ITEM.ITEM_NULL;
		
		
		// The four widgets are looked up by name on every call, so this method and Set_SelectItem
		// need these object names to exist in the scene.
		UILabel level = GameObject.Find("0_main_item_level").GetComponent<UILabel>();
		
		tk2dSprite skillname_obj = GameObject.Find("0_main_item_skill_img").GetComponent<tk2dSprite>();
		
		UILabel text_num = GameObject.Find("0_main_item_text_num").GetComponent<UILabel>();
		
		tk2dSprite exp_name_obj = GameObject.Find("0_main_item_text_img").GetComponent<tk2dSprite>();


		level.enabled = true;
		
		
		int skill_level = 0;
		
		if ( _skill == MENU_SKILL.STRENGTH )
		{
			skill_level = SaveLoad.instance.chr_skill1_level;

			// STRENGTH and STAMINA cap at 30. At level 29 this shows "30" and the price for level
			// 29; at level 30 it shows "30" with the done button.
			if ( skill_level < 30 )
			{
				level.text = string.Empty +  (skill_level + 1);
				
				
				// The format adds thousands separators and keeps at least one digit: 1234567 gives
				// "1,234,567" and 0 gives "0".
				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill1_level));
				
				setUpgradeButtonLangTxt(0);
				setUpgradeButtonMessage("Set_UpgradeSkill");

				item_coin_img.gameObject.SetActive(true);
				_itempricetext.gameObject.SetActive(true);
			}
			else
			{
				skill_level = SaveLoad.instance.chr_skill1_level;
				
				level.text = string.Empty +  (skill_level);

				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill1_level));
				
				setUpgradeButtonLangTxt(1);
				setUpgradeButtonMessage("finished");

				item_coin_img.gameObject.SetActive(false);
				_itempricetext.gameObject.SetActive(false);
			}
		}
		else if ( _skill == MENU_SKILL.STAMINA )
		{
			skill_level = SaveLoad.instance.chr_skill2_level;

			if ( skill_level < 30 )
			{
				level.text = string.Empty +  (skill_level + 1);

				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill2_level));
				
				setUpgradeButtonLangTxt(0);
				setUpgradeButtonMessage("Set_UpgradeSkill");

				item_coin_img.gameObject.SetActive(true);
				_itempricetext.gameObject.SetActive(true);
			}
			else
			{
				skill_level = SaveLoad.instance.chr_skill2_level;
				
				level.text = string.Empty +  (skill_level);

				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill2_level));
				
				setUpgradeButtonLangTxt(1);
				setUpgradeButtonMessage("finished");

				item_coin_img.gameObject.SetActive(false);
				_itempricetext.gameObject.SetActive(false);
			}
		}
		else if ( _skill == MENU_SKILL.HUNTER )
		{
			skill_level = SaveLoad.instance.chr_skill3_level;

			// HUNTER caps at 10.
			if ( skill_level < 10 )
			{
				level.text = string.Empty +  (skill_level + 1);

				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill3_level));
				
				setUpgradeButtonLangTxt(0);
				setUpgradeButtonMessage("Set_UpgradeSkill");

				item_coin_img.gameObject.SetActive(true);
				_itempricetext.gameObject.SetActive(true);
			}
			else
			{
				skill_level = SaveLoad.instance.chr_skill3_level;
				
				level.text = string.Empty +  (skill_level);

				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill3_level));
				
				setUpgradeButtonLangTxt(1);
				setUpgradeButtonMessage("finished");

				item_coin_img.gameObject.SetActive(false);
				_itempricetext.gameObject.SetActive(false);
			}
		}
		else if ( _skill == MENU_SKILL.BLOCK )
		{
			skill_level = SaveLoad.instance.chr_skill5_level;
			
			// BLOCK cap is 10, and the shown level and price are one step further than for other
			// skills. At level 3 it shows level 5 and the price for level 4, which matches the
			// price Set_UpgradeSkill charges.
			if ( skill_level < 10 )
			{
				level.text = string.Empty +  (skill_level + 2);


				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill5_level + 1));
				
				setUpgradeButtonLangTxt(0);
				setUpgradeButtonMessage("Set_UpgradeSkill");

				item_coin_img.gameObject.SetActive(true);
				_itempricetext.gameObject.SetActive(true);
			}
			else
			{
				skill_level = SaveLoad.instance.chr_skill5_level;
				
				level.text = string.Empty +  (skill_level);


				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill5_level));
				
				setUpgradeButtonLangTxt(1);
				setUpgradeButtonMessage("finished");

				item_coin_img.gameObject.SetActive(false);
				_itempricetext.gameObject.SetActive(false);
			}
		}
		else if(_skill == MENU_SKILL.LUCKY ||
			_skill == MENU_SKILL.EXP ||
			_skill == MENU_SKILL.MAGNETIC ||
			_skill == MENU_SKILL.COIN ||
			_skill == MENU_SKILL.REVIVAL ||
			_skill == MENU_SKILL.ADDBONUS ||
				_skill == MENU_SKILL.LAZER ||
				_skill == MENU_SKILL.LEVELBONUS)
		{
			// The eight character skills share one level array indexed by the selected character,
			// with a cap of 20.
			skill_level = SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()];
			
			if ( skill_level < 20 )
			{
				level.text = string.Empty +  (skill_level + 1);
				
				
				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()]));
				
				setUpgradeButtonLangTxt(0);
				setUpgradeButtonMessage("Set_UpgradeSkill");

				item_coin_img.gameObject.SetActive(true);
				_itempricetext.gameObject.SetActive(true);
			}
			else
			{
				skill_level = SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()];
				
				level.text = string.Empty +  (skill_level);


				_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopSkillPrice(SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()]));
				
				setUpgradeButtonLangTxt(1);
				setUpgradeButtonMessage("finished");

				item_coin_img.gameObject.SetActive(false);
				_itempricetext.gameObject.SetActive(false);
			}
		}

		// tk2dSprite.SetSprite returns false when the sprite name is not in the collection, so the
		// English name is tried next. Both sprite names are built from the skill's integer value.
		if(skillname_obj.SetSprite("txt_skill_itemname_"+ (int)_skill +"_"+ SaveLoad.instance.Get_LangName ()) == false){
			skillname_obj.SetSprite("txt_skill_itemname_"+ (int)_skill +"_en");
		}
		
		if(exp_name_obj.SetSprite("txt_skill_itemexp_"+ (int)_skill+"_"+ SaveLoad.instance.Get_LangName ()) == false){
			exp_name_obj.SetSprite("txt_skill_itemexp_"+ (int)_skill+"_en");
		}

		// The effect line uses the current level for HUNTER and STAMINA and the next level for
		// STRENGTH and BLOCK, and the value comes from that skill's DataManager table.
		if ( _skill == MENU_SKILL.HUNTER )
		{
			text_num.text = string.Empty + DataManager.instance.get_SubSkill3_value(skill_level) + " Brick(s)";
		}
		else if ( m_selectSkill == MENU_SKILL.STRENGTH )
		{
			text_num.text = "+" + DataManager.instance.get_SubSkill1_value(skill_level + 1) + " Health";
		}
		else if ( m_selectSkill == MENU_SKILL.STAMINA )
		{
			text_num.text = "-" + DataManager.instance.get_SubSkill2_value(skill_level) + " Damage";
		}
		else if ( m_selectSkill == MENU_SKILL.BLOCK )
		{
			text_num.text = "+" + DataManager.instance.get_SubSkill5_value(skill_level + 1) + " Score";
		}
		else
		{
			// Format strings are indexed by the selected character, in the same order as the cases
			// in Shop_Skill4; the value is cut to an int, so 12.9 shows as "+12%".
			string[] txt_pre = new string[8]
				{
					"+{0} Coin(s)",
					"+{0}%",
					"+{0} Sec",
					"+{0}%",
					"+{0}",
					"+{0}",
					"-{0} Damage",
					"+{0}%"
				};
			
			text_num.text = string.Format(txt_pre[BaseGame.GetSelect_chr()], (int)(DataManager.instance.get_SubSkill4_value(BaseGame.GetSelect_chr(), skill_level)));
		}
		
		// Moves the highlight first, then punch-scales it and the detail icon so the choice gives
		// visual feedback.
		GameObject obj = Update_Select_Icon();
		iTween.PunchScale(obj, new Vector3(70f, 70f, 1f), 0.2f);
		iTween.PunchScale(selected_Icon, new Vector3(70f, 70f, 1f), 0.2f);
	}

	/// <summary>
	/// The button points here once an upgrade is at its cap or a helper has been rolled; the empty
	/// body means a press has no effect.
	/// </summary>
	private void finished(){
		
	}
	
	/// <summary>
	/// Checks the cap again, charges gold for the level that Set_GameSkill priced, raises the
	/// level, refreshes the view, shows the level-up popup, and sends the purchase to the server.
	/// </summary>
	private void Set_UpgradeSkill ()
	{
		// Stays 0 if no branch below sets it, and then no server message is sent.
		int _itemnum = 0;
		_buyflag = true;
		if ( m_selectSkill == MENU_SKILL.STRENGTH )
		{
			if ( SaveLoad.instance.chr_skill1_level >= 30 )
			{
				_buyflag = false;
			}
		}
		else if ( m_selectSkill == MENU_SKILL.STAMINA )
		{
			if ( SaveLoad.instance.chr_skill2_level >= 30 )
			{
				_buyflag = false;
			}
		}
		else if ( m_selectSkill == MENU_SKILL.HUNTER )
		{
			if ( SaveLoad.instance.chr_skill3_level >= 10 )
			{
				_buyflag = false;
			}
		}
		else if ( m_selectSkill == MENU_SKILL.BLOCK )
		{
			if ( SaveLoad.instance.chr_skill5_level >= 10 )
			{
				_buyflag = false;
			}
		}
		else if ( m_selectSkill == MENU_SKILL.LUCKY ||
				m_selectSkill == MENU_SKILL.EXP ||
				m_selectSkill == MENU_SKILL.MAGNETIC ||
				m_selectSkill == MENU_SKILL.COIN ||
				m_selectSkill == MENU_SKILL.REVIVAL ||
				m_selectSkill == MENU_SKILL.ADDBONUS ||
				    m_selectSkill == MENU_SKILL.LAZER ||
				    m_selectSkill == MENU_SKILL.LEVELBONUS)
		{
			if ( SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] >= 20 )
			{
				_buyflag = false;
			}
		}
		
		if ( _buyflag == true )
		{
			// This is the level used for pricing; it must match the one Set_GameSkill passed to
			// Get_ShopSkillPrice, or the charge differs from the price on screen.
			int temp = 0;

			if ( m_selectSkill == MENU_SKILL.STRENGTH )
			{
				temp = SaveLoad.instance.chr_skill1_level;
			}
			else if ( m_selectSkill == MENU_SKILL.STAMINA )
			{
				temp = SaveLoad.instance.chr_skill2_level;
			}
			else if ( m_selectSkill == MENU_SKILL.HUNTER )
			{
				temp = SaveLoad.instance.chr_skill3_level;
			}
			else if ( m_selectSkill == MENU_SKILL.BLOCK )
			{
				temp = SaveLoad.instance.chr_skill5_level + 1;
			}
			else if ( m_selectSkill == MENU_SKILL.LUCKY ||
					m_selectSkill == MENU_SKILL.EXP ||
					m_selectSkill == MENU_SKILL.MAGNETIC ||
					m_selectSkill == MENU_SKILL.COIN ||
					m_selectSkill == MENU_SKILL.REVIVAL ||
					m_selectSkill == MENU_SKILL.ADDBONUS ||
					m_selectSkill == MENU_SKILL.LAZER ||
					m_selectSkill == MENU_SKILL.LEVELBONUS)
			{
				temp = SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()];
			}
			
			// The price is the one the screen shows (for BLOCK, one level ahead), and gold is spent
			// before the level is raised. If Use_Gold returns false, nothing changes and the
			// empty-gold popup is shown.
			if ( SaveLoad.instance.Use_Gold(Get_ShopSkillPrice(temp)) == true )
			{
				if ( m_selectSkill == MENU_SKILL.STRENGTH )
				{
					SaveLoad.instance.chr_skill1_level ++;
					// The purchase id is base plus the level before the upgrade: STRENGTH from 4
					// to 5 sends 12004.
					_itemnum = 12000 + (SaveLoad.instance.chr_skill1_level - 1);
				}
				else if ( m_selectSkill == MENU_SKILL.STAMINA )
				{
					SaveLoad.instance.chr_skill2_level ++;
					_itemnum = 13000 + (SaveLoad.instance.chr_skill2_level - 1);
				}
				else if ( m_selectSkill == MENU_SKILL.HUNTER )
				{
					if ( SaveLoad.instance.chr_skill3_level < 10 )
					{
						SaveLoad.instance.chr_skill3_level ++;
						_itemnum = 14000 + (SaveLoad.instance.chr_skill3_level - 1);
					}
				}
				else if ( m_selectSkill == MENU_SKILL.BLOCK )
				{
					if ( SaveLoad.instance.chr_skill5_level < 10 )
					{
						SaveLoad.instance.chr_skill5_level ++;
						// BLOCK adds the new level instead: going from 4 to 5 sends 23005.
						_itemnum = 23000 + SaveLoad.instance.chr_skill5_level;
					}
				}
				else if ( m_selectSkill == MENU_SKILL.LUCKY ||
						m_selectSkill == MENU_SKILL.EXP ||
						m_selectSkill == MENU_SKILL.MAGNETIC ||
						m_selectSkill == MENU_SKILL.COIN ||
						m_selectSkill == MENU_SKILL.REVIVAL ||
					m_selectSkill == MENU_SKILL.ADDBONUS ||
					m_selectSkill == MENU_SKILL.LAZER ||
					m_selectSkill == MENU_SKILL.LEVELBONUS)
				{
					if ( SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] < 20 )
					{
						SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] ++;
						// Each character skill has its own base from 15000 to 22000, plus the
						// level before the upgrade; LUCKY from 0 to 1 sends 15000.
						switch(m_selectSkill)
						{
							case MENU_SKILL.LUCKY:
								_itemnum = 15000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.EXP:
								_itemnum = 16000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.MAGNETIC:
								_itemnum = 17000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;

							case MENU_SKILL.COIN:
								_itemnum = 18000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.REVIVAL:
								_itemnum = 19000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.ADDBONUS:
								_itemnum = 20000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.LAZER:
								_itemnum = 21000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
							case MENU_SKILL.LEVELBONUS:
								_itemnum = 22000 + SaveLoad.instance.chr_skill4_level[BaseGame.GetSelect_chr()] - 1;
								break;
						}
					}
				}
				
				// Refreshes the view so the level and price reflect the level just bought, then
				// resets the highlighted and detail icons.
				UpdateSkill ();

				// Asks the object tagged ITEM_TABLE to refresh its top section, which may show the
				// gold just spent.
				GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
				
				Show_Popup();
				
				Show_Popup_LevelUp();
				
				UISprite popup_leveluptext = GameObject.Find("18_popup_leveluptext").GetComponent<UISprite>();
				
				popup_leveluptext.spriteName = "txt_popup_upgrade_" + SaveLoad.instance.Get_LangName();
				
				UIAtlas.Sprite lang = popup_leveluptext.atlas.GetSprite(popup_leveluptext.spriteName);
				
				if ( lang == null ) {
					popup_leveluptext.spriteName = "txt_popup_upgrade_en";
				}
				
				popup_leveluptext.MakePixelPerfect();
				
				BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
				_buyflag = true;
				
				// In this file the loading icon and popups stay up until onSaveData runs, which is
				// after the buy reply and then the save reply.
				if(_itemnum!=0)
				{
						
					Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"),true);
							
							
					netManager.Instance.onBuyItem = onBuyItem;
					netManager.Instance.Send_BuyItem(_itemnum);
							
				}
               

            }
			else 
			{
				GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_GOLD);
                
			}
		}
	}

    /// <summary>
    /// Last step of the purchase chain, run on the save reply: it hides every popup this screen
    /// opened and the loading icon, then closes the connection.
    /// </summary>
    void onSaveData(byte[] buff)
{
	
			Hide_Popup_Buy ();
				
			Hide_Popup_LevelUp ();	
	
	
			Hide_Popup();

			Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"),false);
			netManager.Instance.Disconnect();
			
		
}
/// <summary>
/// Runs on the server's buy reply: it unregisters itself, so a later reply does not run it again,
/// and installs onSaveData before starting the save so that the save's reply ends up there.
/// </summary>
void onBuyItem(byte[] buff)
{
	netManager.Instance.onBuyItem = null;
	
	netManager.Instance.onSaveData = onSaveData;

	SaveLoad.instance.Save_Data();
	

}	
	
	private void UpdateSkill()
	{
		// Calls Set_GameSkill again with the same skill so the level, price and button show the
		// new state.
		Set_GameSkill(m_selectSkill);
		
		select_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(0);
		selected_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(0);
	}
	
	/// <summary>
	/// Fills the shared detail view for a shop item. The level label is hidden, and sprite names
	/// use the item's integer value plus 9, so item value 1 looks up "txt_itemname_10_" followed by
	/// the language.
	/// </summary>
	private void Set_SelectItem (SHOP_ITEM _item)
	{
		m_selectItem = _item;
		
		m_selectSkill = MENU_SKILL.NULL;
		
		
		UILabel no = GameObject.Find("0_main_item_level").GetComponent<UILabel>();
		
		tk2dSprite name_obj = GameObject.Find("0_main_item_skill_img").GetComponent<tk2dSprite>();
		
		UILabel num = GameObject.Find("0_main_item_text_num").GetComponent<UILabel>();
		
		tk2dSprite img_obj = GameObject.Find("0_main_item_text_img").GetComponent<tk2dSprite>();
		
		
		no.enabled = false;

		
		if(name_obj.SetSprite("txt_itemname_"+ ((int)_item + 9) +"_"+ SaveLoad.instance.Get_LangName ()) == false){
			name_obj.SetSprite("txt_itemname_"+ ((int)_item + 9) +"_en");
		}
		
		if(img_obj.SetSprite("txt_itemexp_"+ ((int)_item + 9) +"_"+ SaveLoad.instance.Get_LangName ()) == false){
			img_obj.SetSprite("txt_itemexp_"+ ((int)_item + 9) +"_en");
		}
		
		
		
		// Items have no effect line, so the text is cleared from any skill shown before.
		num.text = string.Empty;
		
		item_coin_img.gameObject.SetActive(true);
		_itempricetext.gameObject.SetActive(true);
		_itempricetext.text = string.Format("{0:###,###,###,##0}", Get_ShopItemPrice(_item));
		
		setUpgradeButtonLangTxt(2);
		setUpgradeButtonMessage("Set_BuyItem");
		
		GameObject obj = Update_Select_Icon();
		
		iTween.PunchScale(obj, new Vector3(70f, 70f, 1f), 0.2f);
		iTween.PunchScale(selected_Icon, new Vector3(70f, 70f, 1f), 0.2f);
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
	}
	
	/// <summary>
	/// Puts the helper icon for helper_number on the "2_1" child of BoosterTab and turns off its
	/// collider, so that slot stops taking taps.
	/// </summary>
	private void Set_RandomBox()
	{
		Transform parent = GameObject.Find("BoosterTab").transform.FindChild("2_1");
		
		MenuItem_Icon comp = parent.GetComponent<MenuItem_Icon>();
		
		string id = "helper_" + BaseGame.helper_number;
		
		comp.SetIcon(id);

		BoxCollider comp2 = parent.GetComponent<BoxCollider>();
		
		comp2.enabled = false;
	}
	
	/// <summary>
	/// Charges the price of the selected item first. If Use_Gold fails, only the select sound and
	/// the empty-gold popup follow; if it succeeds, the item is applied and the purchase is sent to
	/// the server.
	/// </summary>
	private void Set_BuyItem ()
	{
int prtc_itemIndex = 0;// 상점에서 아이템 구매함을 서버에 통지하는 프로토콜
		
		if ( SaveLoad.instance.Use_Gold(Get_ShopItemPrice(m_selectItem)) == true )
		{
			if ( m_selectItem == SHOP_ITEM.ITEM_MYSTERY )
			{
				// The mystery item rolls a helper only when none is set yet. After the roll the
				// detail view shows that helper and the button becomes done.
				if ( BaseGame.helper_number == 0 )
				{
					
					// Random.Range on ints excludes the maximum, so this gives 1 to 4; 2 is then
					// turned into 3, so 1 and 4 each come up a quarter of the time and 3 half the
					// time.
					int rnd = UnityEngine.Random.Range(1,5);
					
					if(rnd == 2)
					{
						rnd = 3;
					}
					BaseGame.helper_number = rnd;
					
					
					Set_RandomBox();


					string id = "helper_" + BaseGame.helper_number;
					
					MainSelected_Icon.GetComponent<MenuItem_Icon>().SetIcon(id);
					
					
					UILabel level = GameObject.Find("0_main_item_level").GetComponent<UILabel>();
					
					tk2dSprite skillname_obj = GameObject.Find("0_main_item_skill_img").GetComponent<tk2dSprite>();
					
					UILabel text_num = GameObject.Find("0_main_item_text_num").GetComponent<UILabel>();
					
					tk2dSprite exp_name_obj = GameObject.Find("0_main_item_text_img").GetComponent<tk2dSprite>();
					
					
					level.enabled = false;
					
					
					if(skillname_obj.SetSprite("txt_randomitemname_"+ BaseGame.helper_number +"_"+ SaveLoad.instance.Get_LangName ()) == false){
						skillname_obj.SetSprite("txt_randomitemname_"+ BaseGame.helper_number +"_en");
					}
					
					if(exp_name_obj.SetSprite("txt_randomitemexp_"+ BaseGame.helper_number +"_"+ SaveLoad.instance.Get_LangName ()) == false){
						exp_name_obj.SetSprite("txt_randomitemexp_"+ BaseGame.helper_number + "_en");
					}
				
					
					_itempricetext.text = string.Empty;
					
					setUpgradeButtonLangTxt(1);
					setUpgradeButtonMessage("finished");

					BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
					
					GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
				}
			}
			else
			{
				// A normal item adds one to the stored count for its enum index; the highlighted
				// icon then shows the new count.
				SaveLoad.instance.shopitem_buy[(int)m_selectItem] ++;
				
				Update_MenuItem(m_selectItem);
				
			
				GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
				
				BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
				
				Show_Popup();
				
				Show_Popup_Buy();
				
				UISprite popup_buytext = GameObject.Find("18_popup_buytext").GetComponent<UISprite>();
				
				popup_buytext.spriteName = "txt_popup_complete_" + SaveLoad.instance.Get_LangName();
				
				UIAtlas.Sprite lang = popup_buytext.atlas.GetSprite(popup_buytext.spriteName);
				
				if ( lang == null ) {
					popup_buytext.spriteName = "txt_popup_complete_en";
				}
				
				popup_buytext.MakePixelPerfect();
			}


			// Protocol ids indexed by the item's integer value; values 0 to 6 give 7001 to 7007
			// and 7 gives 7009, and any value outside 0 to 7 throws IndexOutOfRangeException.
			int[] itemBuyIndex = new int[]
					{
						7001,
						7002,
						7003,
						7004,
						7005,
						7006,
						7007,
						7009
					};

			prtc_itemIndex = itemBuyIndex[(int)m_selectItem];
			
			if(prtc_itemIndex!=0)
			{
				// Uses the same reply chain as skill upgrades: the loading icon stays up until
				// onBuyItem starts a save and onSaveData clears it.
				Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"),true);
				
				
				netManager.Instance.onBuyItem = onBuyItem;
				
			
				netManager.Instance.Send_BuyItem(prtc_itemIndex);
		
				
			}


		}
		else
		{
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
			
			GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_GOLD);
		}
	}
	
	private void Update_MenuItem(SHOP_ITEM _item)
	{
		// The highlighted icon shows how many of the item have been bought; the detail icon gets
		// -1.
		select_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(SaveLoad.instance.shopitem_buy[(int)_item]);
		
		selected_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(-1);
	}

	/// <summary>
	/// Moves the highlight under the icon of the active skill or item. Only one switch matches,
	/// because each selection clears the other; when both are empty the highlight stays where it
	/// was.
	/// </summary>
	private GameObject Update_Select_Icon ()
	{
		switch ( m_selectSkill )
		{
			case MENU_SKILL.STRENGTH:
				select_Icon.transform.parent = life_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case MENU_SKILL.STAMINA:
				select_Icon.transform.parent = stamina_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case MENU_SKILL.HUNTER:
				select_Icon.transform.parent = hunter_Icon.transform;
				// HUNTER's icon is wider, so the highlight is stretched to 595 by 159 and moved
				// 220 units left; every other icon uses 159 by 159 at its centre.
				select_Icon.transform.localPosition = new Vector3(-220f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(595f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case MENU_SKILL.BLOCK:
				select_Icon.transform.parent = block_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case MENU_SKILL.LUCKY:
			case MENU_SKILL.EXP:
			case MENU_SKILL.MAGNETIC:
			case MENU_SKILL.COIN:
			case MENU_SKILL.REVIVAL:
			case MENU_SKILL.ADDBONUS:
				case MENU_SKILL.LAZER:
				case MENU_SKILL.LEVELBONUS:
				select_Icon.transform.parent = skill_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
		}
		
		switch ( m_selectItem )
		{
			case SHOP_ITEM.ITEM_REVIVAL:
				select_Icon.transform.parent = itemrevival_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case SHOP_ITEM.ITEM_SHOWTIME:
				select_Icon.transform.parent = itemshowtime_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case SHOP_ITEM.ITEM_FIRE:
				select_Icon.transform.parent = itemfire_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case SHOP_ITEM.ITEM_HEART:
				select_Icon.transform.parent = itemheart_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;

			case SHOP_ITEM.ITEM_INCHWORM:
				select_Icon.transform.parent = iteminchworm_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case SHOP_ITEM.ITEM_MYSTERY:
				select_Icon.transform.parent = itemmystery_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
				
			case SHOP_ITEM.ITEM_STAR:
				select_Icon.transform.parent = itemstar_Icon.transform;
				select_Icon.transform.localPosition = new Vector3(0f, 0f, select_Icon.transform.localPosition.z);
				select_Icon.transform.localScale = new Vector3(159f, 159f, select_Icon.transform.localScale.z);
				break;
		}
		
		// Passes the highlighted icon's values from GetType, Getlevel and GetItem, in that order,
		// to the detail icon's SetIcon, and returns the highlight so the caller can animate it.
		selected_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(select_Icon.transform.parent.GetComponent<MenuItem_Icon>().GetType());
		selected_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(select_Icon.transform.parent.GetComponent<MenuItem_Icon>().Getlevel());
		selected_Icon.transform.parent.GetComponent<MenuItem_Icon>().SetIcon(select_Icon.transform.parent.GetComponent<MenuItem_Icon>().GetItem());

		return select_Icon;
	}
}

/*
 * Handles the character shop panel: selecting owned characters, buying locked ones with rubies or
 * gold, and levelling characters up with gold. Purchases and level-ups change local save data
 * first, then run a server chain: the Send_BuyItem reply triggers Save_Data, and the save reply
 * hides the level-up popup, hides the loading icon and disconnects. Init must run before the close
 * and back-key paths, since it resolves the GameController used by Set_Mainmenu. The index being
 * bought is held in _buyindex between showing the confirmation popup and the Yes or No answer.
 */
using UnityEngine;

/// <summary>
/// 타이틀 화면의 상점
/// </summary>
public class shop_chr : MonoBehaviour
{
    #region variable

    private GameObject mGameController;
    public UISprite _TxtSpr;
    private GameObject charLock;
    /// <summary>
    /// Hold the previous selection, the character awaiting purchase confirmation and the one being
    /// levelled; -1 means none.
    /// </summary>
    private int _previndex = -1;
    private int _buyindex = -1;
    private int _levelup_index = -1;

    #endregion

    #region function

    void Start()
    {
        
    }

    void CloseButtonClick()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        Set_Mainmenu();
    }

    void Set_Mainmenu()
    {
        mGameController.SendMessage("ChangeMode",
            new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU));
    }

    public void Init()
    {
        mGameController = GameObject.FindGameObjectWithTag("GameController");
        charLock = GameObject.Find("chr_levelup_lock");
    }

    public void Show_ShopChr()
    {
        Util.Move_Panel(gameObject.name, true);
        // The back key returns to the main menu through Set_Mainmenu.
        androidMng.Instance.Insert_ProcCancel(gameObject, "Set_Mainmenu");
    }

    void Hide_ShopChr()
    {
        Util.Move_Panel(gameObject.name, false);
    }

    public void Set_SelectCharecter(int _index)
    {
        int check_index = _index;

        // An unbought character only becomes the pending purchase; an owned one becomes the
        // selection and is saved with no save callback.
        if (SaveLoad.instance.chr_buy[check_index] == 0)
        {
            _buyindex = check_index;
        }
        else
        {
            _previndex = BaseGame.GetSelect_chr();
            BaseGame.SetSelect_chr(check_index);

            SaveLoad.instance.selectchr = check_index;

            netManager.Instance.onSaveData = null;
            SaveLoad.instance.Save_Data();
        }
    }

    void Set_BuyCharacter(int _index)
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        bool isBuying = false;
        // Character 6 is priced in gold, every other character in rubies.
        if (_index == 6)
        {
            if (SaveLoad.instance.Use_Gold(DataManager.instance.Get_CharPrice_gold(_index)))
                isBuying = true;
        }
        else
        {
            if (SaveLoad.instance.Use_Ruby(DataManager.instance.Get_CharPrice(_index))) isBuying = true;

        }
        if (isBuying)
        {
            // On success the character is marked bought, its lock is hidden and it is selected
            // before the server is told.
            SaveLoad.instance.chr_buy[_index] = 1;

            GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
            if (GameObject.Find(_index.ToString() + "_lock")) GameObject.Find(_index.ToString() + "_lock").SetActive(false);
            Set_SelectCharecter(_index);

            Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
            netManager.Instance.onBuyItem = onBuyChar;
            // Item ids are 6000 plus 100 per character, so character 2 sends 6200.
            netManager.Instance.Send_BuyItem(_index * 100 + 6000);
            // Starting HP comes from the level-0 table entry.
            SaveLoad.instance.chr_hp[_index] = DataManager.instance.Get_CharHP(_index, 0);

            SaveLoad.instance.Plus_Treasure(100);

           
        }
        else
        {
            // On failure, the not-enough-currency popup for gold or rubies is opened to match the
            // price type.
            if (_index == 6)
                GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_GOLD);
            else
                GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_RUBY);

        }
       

    }

    private void onBuyChar(byte[] buff)
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
        // Clears the buy callback before saving; the save reply then finishes the purchase in
        // onSaveData.
        netManager.Instance.onBuyItem = null;
        netManager.Instance.onSaveData = onSaveData;
        SaveLoad.instance.Save_Data();
    }
    private void onSaveData(byte[] buff)
    {
        
        Hide_levelUpPopup();
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
        netManager.Instance.Disconnect();
    }
    void Set_PopupBuyHero(int _index)
    {
        _buyindex = _index;

        GameObject popup = GameObject.Find("30_chr_popup_panel");
        popup.GetComponent<Popup_basic>().Show();

        Util.Move_Panel("02_popup_chr_buy", true);
        // Falls back to the English prompt sprite when the atlas lacks one for the current
        // language.
        UIAtlas.Sprite LangSprite = _TxtSpr.atlas.GetSprite("txt_popup_willbuy_" + SaveLoad.instance.Get_LangName());
        if (LangSprite == null)
        {
            _TxtSpr.spriteName = "txt_popup_willbuy_en";
			
        }
        else
        {
            _TxtSpr.spriteName = "txt_popup_willbuy_" + SaveLoad.instance.Get_LangName();
				
        }
    }

    void Set_PopupLevelUpCompleteHero()
    {
       
        Util.Move_Panel("30_chr_popup_panel", true);
        Util.Move_Panel("02_popup_chr_levelup", true);
        Util.Move_Panel("02_popup_chr_buy", false);
        
        UISprite spr_leveluptext = GameObject.Find("02_popup_chr_leveluptext").GetComponent<UISprite>();
        spr_leveluptext.spriteName = "txt_popup_upgrade_" + SaveLoad.instance.Get_LangName();

        UIAtlas.Sprite LangSprite = spr_leveluptext.atlas.GetSprite(spr_leveluptext.spriteName);
        if (LangSprite == null)
        {
            spr_leveluptext.spriteName = "txt_popup_upgrade_en";
        }
        spr_leveluptext.MakePixelPerfect();
    }

    void Hide_levelUpPopup()
    {
        Util.Move_Panel("30_chr_popup_panel", false);
        Util.Move_Panel("02_popup_chr_levelup", false);
    }

    void Set_BuyChar_Yes()
    {
        // Buys the index stored by Set_PopupBuyHero, then clears it and closes the confirmation
        // popup.
        Set_BuyCharacter(_buyindex);
        _buyindex = -1;

        GameObject popup = GameObject.Find("30_chr_popup_panel");
        popup.GetComponent<Popup_basic>().Close();

    }

    void Set_BuyChar_No()
    {
        _buyindex = -1;

        GameObject popup = GameObject.Find("30_chr_popup_panel");
        popup.GetComponent<Popup_basic>().Close();
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
    }

    void Set_SelectLevelUp(int _index)
    {
        _levelup_index = _index;
        Set_LevelUp();
    }
    void Set_LevelUp()
    {
        int level = SaveLoad.instance.chr_level[_levelup_index];

        // Levels stop at 8; at that level the call does nothing.
        if (level < 8)
        {
            if (SaveLoad.instance.Use_Gold(DataManager.instance.Get_CharLevelUpPrice(_levelup_index)))
            {
                BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_LEVELUP);

                SaveLoad.instance.chr_level[_levelup_index] = level + 1;
                // HP is read with the pre-increment level, so going from level 3 to 4 uses the
                // table entry for 3.
                SaveLoad.instance.chr_hp[_levelup_index] = DataManager.instance.Get_CharHP(_levelup_index, level);

                SaveLoad.instance.Plus_Treasure(50);

                GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
                Set_PopupLevelUpCompleteHero();

                Set_SelectCharecter(_levelup_index);
                Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
                // The item id adds the new level minus one, so character 2 going from level 3 to 4
                // sends 6200 + 4 - 1 = 6203.
                int itemIndex = _levelup_index * 100 + 6000 + (level + 1) - 1;
                netManager.Instance.onBuyItem = onBuyItem;
                netManager.Instance.Send_BuyItem(itemIndex);
            }
            else
            {
                GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_GOLD);
            }
        }
        else return;
    }
    void onBuyItem(byte[] buff)
    {
        // The level-up reply saves data, and the save reply ends in onSaveData just as a purchase
        // does.
        netManager.Instance.onSaveData = onSaveData;
        SaveLoad.instance.Save_Data();
    }
    void Update_Shopchr()
    {

    }
    #endregion
}

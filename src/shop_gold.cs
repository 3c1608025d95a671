/*
 * Sells five gold packs for rubies through a shared buy panel whose Yes and No buttons are pointed
 * at this object each time a pack is chosen. Confirming spends rubies and credits gold and
 * treasure points locally, then reports the purchase to the server. The server reply saves data,
 * and the save reply refreshes the item table, shows success, disconnects and hides the loading
 * icon. The selected pack index is held in m_selectgold across these steps.
 */
using UnityEngine;

public class shop_gold : MonoBehaviour
{

    /// <summary>
    /// The two tables pair by index: pack 0 costs 10 rubies for 10000 gold, and pack 4 costs 750
    /// for 750000.
    /// </summary>
    private int[] _pricegold = { 10000, 55000, 120000, 400000, 750000};
    private int[] _priceruby = { 10, 55, 120, 400, 750};
    private GameObject mGameController;
    private int m_selectgold = 0;
    #region function

    void Start()
    {
        mGameController = GameObject.FindGameObjectWithTag("GameController");
    }

    #region function_c
    void Set_BuGold1() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyGold(0); }
    void Set_BuGold2() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyGold(1); }
    void Set_BuGold3() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyGold(2); }
    void Set_BuGold4() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyGold(3); }
    void Set_BuGold5() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyGold(4); }

    public UISprite textSprite;

    void Set_BuyGold(int _index)
    {
        m_selectgold = _index;

        GameObject buypanel = GameObject.Find("100_buy_panel");
        Util.Move_Panel(buypanel, true);

        // 버튼 연결
        GameObject btnobject = GameObject.Find("100_buy_panel").transform.FindChild("05_popup_buy").gameObject;
        // The buy panel is also used by the paddle shop, so its button targets are pointed here
        // before it is shown.
        btnobject.transform.FindChild("ButtonNo").GetComponent<UIButtonMessage>().target = gameObject;
        btnobject.transform.FindChild("ButtonNo").GetComponent<UIButtonMessage>().functionName = "Set_BuyGold_No";
        btnobject.transform.FindChild("ButtonYes").GetComponent<UIButtonMessage>().target = gameObject;
        btnobject.transform.FindChild("ButtonYes").GetComponent<UIButtonMessage>().functionName = "Set_BuyGold_Yes";

        UIAtlas.Sprite LangSprite = null;
        // Uses the language-specific prompt sprite, or the English one if the atlas lacks it.
        textSprite.spriteName = "txt_popup_willbuy_" + SaveLoad.instance.Get_LangName();
        LangSprite = textSprite.atlas.GetSprite(textSprite.spriteName);
        if (LangSprite == null)
        {
            textSprite.spriteName = "txt_popup_willbuy_en";
        }
        textSprite.MakePixelPerfect();
        
        // The back key cancels through Set_BuyGold_No; Hide_BuyPanel removes this handler.
        androidMng.Instance.Insert_ProcCancel(gameObject, "Set_BuyGold_No");
    }

    void Set_BuyGold_Yes()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        // The panel is closed before the ruby check, so both outcomes leave it hidden.
        Hide_BuyPanel();

        if (SaveLoad.instance.Use_Ruby(_priceruby[m_selectgold]))
        {
            Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
            
            SaveLoad.instance.Plus_Treasure(10);
            mGameController.SendMessage("Update_TreasurePoint");
            SaveLoad.instance.Plus_Gold(_pricegold[m_selectgold]);

            
            netManager.Instance.onBuyItem = onBuyItem;
            // Gold item ids run 2001 to 2005 for packs 0 to 4.
            netManager.Instance.Send_BuyItem(m_selectgold + 2001);
            

        }
        else
        {
            GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_RUBY);
        }
    }
    private void onBuyItem(byte[] buff)
    {
        // The buy callback is cleared before Save_Data, so only the save reply continues the
        // chain.
        netManager.Instance.onBuyItem = null;
        netManager.Instance.onSaveData = onSaveData;
        SaveLoad.instance.Save_Data();
    }
    private void onSaveData(byte[] buff)
    {
        
        GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
        GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.SUCCESS_GOLD);
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
        netManager.Instance.Disconnect();
        Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
    }

    void Set_BuyGold_No()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        Hide_BuyPanel();
    }

    void Hide_BuyPanel()
    {
        GameObject buypanel = GameObject.Find("100_buy_panel");
        Util.Move_Panel(buypanel, false);

        androidMng.Instance.Delete_ProcCancel(gameObject);
    }

    #endregion
    #endregion
}

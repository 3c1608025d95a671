/*
 * Sells five paddle packs for rubies using the same shared buy panel as the gold shop, pointing
 * its buttons at this object on each selection. Confirming spends rubies, adds paddles locally and
 * reports the purchase. The server reply adds treasure points and saves, and the save reply
 * refreshes the item table, shows success, disconnects and hides the loading icon.
 */
using UnityEngine;

public class shop_pad : MonoBehaviour
{
    private GameObject mGameController;
    /// <summary>
    /// The tables pair by pack index: pack 0 costs 5 rubies and adds 10 paddles and 17 treasure
    /// points, while pack 4 costs 150 and adds 750 and 330.
    /// </summary>
    private int[] _padPoint = {17, 33, 66, 165, 330};
    private int[] _pricepad = {10, 55, 120, 400, 750};
    private int[] _priceruby = {5, 11, 24, 65, 150};
    private int m_selectpad = 0;
    public UISprite textSprite;

    void Start ()
    {
        mGameController = GameObject.FindGameObjectWithTag("GameController");
	}

    void Set_BuyPad1() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyPad(0); }
    void Set_BuyPad2() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyPad(1); }
    void Set_BuyPad3() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyPad(2); }
    void Set_BuyPad4() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyPad(3); }
    void Set_BuyPad5() { BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT); Set_BuyPad(4); }

    void Set_BuyPad(int _index)
    {
        m_selectpad = _index;

        GameObject buypanel = GameObject.Find("100_buy_panel");
        Util.Move_Panel(buypanel, true);

        // 버튼 연결
        GameObject btnobject = GameObject.Find("100_buy_panel").transform.FindChild("05_popup_buy").gameObject;
        // Button targets are reset on every open because the panel also serves the gold shop.
        btnobject.transform.FindChild("ButtonNo").GetComponent<UIButtonMessage>().target = gameObject;
        btnobject.transform.FindChild("ButtonNo").GetComponent<UIButtonMessage>().functionName = "Set_BuyPad_No";
        btnobject.transform.FindChild("ButtonYes").GetComponent<UIButtonMessage>().target = gameObject;
        btnobject.transform.FindChild("ButtonYes").GetComponent<UIButtonMessage>().functionName = "Set_BuyPad_Yes";

        UIAtlas.Sprite LangSprite = null;
        // Falls back to the English prompt sprite when the current language has none in the atlas.
        textSprite.spriteName = "txt_popup_willbuy_" + SaveLoad.instance.Get_LangName();
        LangSprite = textSprite.atlas.GetSprite(textSprite.spriteName);
        if (LangSprite == null)
        {
            textSprite.spriteName = "txt_popup_willbuy_en";
        }
        textSprite.MakePixelPerfect();
        
        // The back key closes through Hide_BuyPanel directly, without the select sound of
        // Set_BuyPad_No.
        androidMng.Instance.Insert_ProcCancel(gameObject, "Hide_BuyPanel");
    }

    void Set_BuyPad_Yes()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

        if (SaveLoad.instance.Use_Ruby(_priceruby[m_selectpad]))
        {
            Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
            SaveLoad.instance.Plus_Paddle(_pricepad[m_selectpad], true);

            
            netManager.Instance.onBuyItem = onBuyItem;
            // Paddle item ids run 3001 to 3005 for packs 0 to 4.
            netManager.Instance.Send_BuyItem(m_selectpad + 3001);
        }
        else
        {
            GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_RUBY);
        }

        
        // The panel is hidden after either outcome, which also removes the back-key handler.
        Hide_BuyPanel();
            
        
    }
    private void onBuyItem(byte[] buff)
    {
        netManager.Instance.onBuyItem = null;
        // Treasure points are granted only after the server reply, using the pack still held in
        // m_selectpad.
        SaveLoad.instance.Plus_Treasure(_padPoint[m_selectpad]);
        
        netManager.Instance.onSaveData = onSaveData;
        SaveLoad.instance.Save_Data();
    }
    private void onSaveData(byte[] buff)
    {
        
        GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
        GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.SUCCESS_PAD);
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
        netManager.Instance.Disconnect();
        Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
    }
    void Set_BuyPad_No()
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
    
}

/*
 * Shows a localized review prompt; accepting opens the store page on Android and grants a one-time
 * 5-ruby reward. The reward runs as a callback chain: the money-update reply saves data, and the
 * save reply disconnects, refreshes the top item bar and destroys the popup.
 */
using UnityEngine;

public class popup_review : MonoBehaviour
{
    public popup_review()
    {
    }

    public UISprite _text;

    void Start()
    {
        // Looks up the sprite for the current language; if the atlas has none, the English sprite
        // is used instead.
        UIAtlas.Sprite LangSprite = _text.atlas.GetSprite("txt_review_" + SaveLoad.instance.Get_LangName());

        if (LangSprite == null)
        {
            _text.spriteName = "txt_review_en";
						
        }
        else
        {
            _text.spriteName = "txt_review_" + SaveLoad.instance.Get_LangName();
        }
    }
	
    void Update()
    {
	
    }

    #region function_event

    void btn_yes()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        if (Application.platform == RuntimePlatform.Android)
            Application.OpenURL("market://details?id=com.dorsaren.brickfree");
        // review becomes 1 after the first grant, so later acceptances only close the popup.
        if (SaveLoad.instance.review == 0)
        {
            SaveLoad.instance.Save_Ruby((SaveLoad.instance.Load_Ruby()) + 5);

            netManager.Instance.onUpdateMoney2 = onUpdateMoney;
            netManager.Instance.Send_UpdateMoney(5, 0, SaveLoad.instance.Get_Level());

            SaveLoad.instance.review = 1;
        }
        else Destroy(gameObject);
    }

    private void onUpdateMoney(byte[] buff)
    {    
        netManager.Instance.onSaveData = onSaveData;
        SaveLoad.instance.Save_Data();
        
        Debug.Log("Update Ruby + 5");
        
    }
    private void onSaveData(byte[] buff)
    {       
        netManager.Instance.Disconnect();
      
        GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");

        Destroy(gameObject);
    }


    void btn_no()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
        Destroy(gameObject);
    }

    #endregion
}

/*
 * Shows a modal popup for either a shortage of gold or rubies or the outcome of a purchase,
 * switching between the "02_popup_empty" and "03_popup_success" panels. Show_Popup stores the type
 * in mType, opens the panel and registers Hide_Popup with androidMng's cancel list, and Hide_Popup
 * removes that registration. Result popups pick a localized caption, stay open for one second,
 * then Set_Popup_Ok closes them. Set_Popup_Ok reads mType, so Show_Popup has to run first.
 */
using UnityEngine;
using System.Collections;

public class menu_popup : MonoBehaviour 
{
	POPUP_TYPE mType;

	public GameObject _coin, _ruby;
		
	public UISprite _txt_notenough;
	public UISprite _txt_ok;
	public UISprite _txt_success;
	
    /// <summary>
    /// Coroutine. For EMPTY_GOLD and EMPTY_RUBY it sets up the shortage panel and ends without
    /// yielding. For every other type it yields one WaitForSeconds before closing.
    /// </summary>
    IEnumerator Show_Popup(POPUP_TYPE _type)
    {
        mType = _type;
		Util.Move_Panel(this.gameObject,true);	
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Hide_Popup");

		if(_type == POPUP_TYPE.EMPTY_GOLD ||
			_type == POPUP_TYPE.EMPTY_RUBY)
		{
			Set_Popup(_type);
		}
		else
		{
			Util.Move_Panel("03_popup_success",true);
			Util.Move_Panel("02_popup_empty",false);

			UIAtlas.Sprite sp = null;
			
			switch(_type)
			{
			case POPUP_TYPE.SUCCESS_GOLD:
			case POPUP_TYPE.SUCCESS_RUBY:
			case POPUP_TYPE.SUCCESS_PAD:
			case POPUP_TYPE.SUCCESS_CHAR:
				// Each caption uses the same fallback: the Get_LangName suffix is appended, and if
				// the atlas has no sprite with that name, the _en name is used instead. For
				// example, a suffix with no matching sprite becomes txt_popup_complete_en.
				// MakePixelPerfect then resizes the sprite to fit the chosen image.
				_txt_success.spriteName = "txt_popup_complete_"+SaveLoad.instance.Get_LangName();
				sp = _txt_success.atlas.GetSprite(_txt_success.spriteName);
				if(sp == null)
					_txt_success.spriteName = "txt_popup_complete_en";

				_txt_success.MakePixelPerfect();
				break;
				
			case POPUP_TYPE.FAILED_GOLD:
			case POPUP_TYPE.FAILED_RUBY:
			case POPUP_TYPE.FAILED_PAD:
			case POPUP_TYPE.FAILED_CHAR:
				_txt_success.spriteName = "txt_popup_failed_"+SaveLoad.instance.Get_LangName();
				sp = _txt_success.atlas.GetSprite(_txt_success.spriteName);
				if(sp == null)
					_txt_success.spriteName = "txt_popup_failed_en";
				
				_txt_success.MakePixelPerfect();
				break;
				
			case POPUP_TYPE.CANCEL_RUBY:
				_txt_success.spriteName = "txt_popup_cancel_"+SaveLoad.instance.Get_LangName();
				sp = _txt_success.atlas.GetSprite(_txt_success.spriteName);
				if(sp == null)
					_txt_success.spriteName = "txt_popup_cancel_en";
				
				_txt_success.MakePixelPerfect();
				break;
			}

			// Keeps the result visible for one second before Set_Popup_Ok hides the panel.
			yield return new WaitForSeconds(1.0f);

			Set_Popup_Ok();
		}
	}

    void Hide_Popup()
	{
		Util.Move_Panel(this.gameObject,false);	
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
	}

	void Set_Popup(POPUP_TYPE _type)
	{
		if( _type == POPUP_TYPE.EMPTY_GOLD || 
		    _type == POPUP_TYPE.EMPTY_RUBY )
		{
			Util.Move_Panel("02_popup_empty",true);
			Util.Move_Panel("03_popup_success",false);

			if(_type == POPUP_TYPE.EMPTY_GOLD)
			{
				// Only the icon for the missing currency is active.
				_coin.SetActive(true); 
				_ruby.SetActive(false); 
			}
			else if(_type == POPUP_TYPE.EMPTY_RUBY) 
			{
				_coin.SetActive(false); 
				_ruby.SetActive(true); 
			}

			UIAtlas.Sprite sp = null;
			_txt_ok.spriteName = "but_txt_ok_"+SaveLoad.instance.Get_LangName();				
			sp = _txt_ok.atlas.GetSprite(_txt_ok.spriteName);
			if(sp == null)
				_txt_ok.spriteName = "but_txt_ok_en";

			_txt_ok.MakePixelPerfect();
			
			sp = null;
			_txt_notenough.spriteName = "txt_popup_notenough_"+SaveLoad.instance.Get_LangName();				
			sp = _txt_notenough.atlas.GetSprite(_txt_notenough.spriteName);
			if(sp == null)
				_txt_notenough.spriteName = "txt_popup_notenough_en";
			
			_txt_notenough.MakePixelPerfect();
	   }
	}

	void Set_Popup_Ok()
	{
		// Hides the popup first. For the EMPTY types it then plays the select sound and calls
		// GameManager's ruby or gold handler; for other types it only hides.
		Hide_Popup();
		
		switch(mType)
		{
		case POPUP_TYPE.EMPTY_RUBY:
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
			GameObject.Find("GameManager").GetComponent<GameManager>().Set_Ruby();
			break;

		case POPUP_TYPE.EMPTY_GOLD:
			BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
			GameObject.Find("GameManager").GetComponent<GameManager>().Set_Gold();
			break;
		}
	}
}

/*
 * At start, sets the price and text sprites for the current language, falling back to English. It
 * also shows or hides a promotion window with a percentage bonus computed from item_Value.
 */
using UnityEngine;

public class shop_item : MonoBehaviour {

	public GameObject promotion_Window;
	public UILabel promotion_Label;
	public UILabel promotion_Add;
	public UISprite buy_price;
	public UISprite buy_text;
	
	public UILabel _label_promotionText;
	public UILabel _label_promotionAddRuby;
	/// <summary>
	/// Format patterns: {0} is filled with Get_LangName, or with en as the fallback.
	/// </summary>
	public string buy_price_string;
	public string buy_text_string;
	
	public int item_Value;
	public SHOPTAB_TYPE item_Type;

	void Start () {
		UIAtlas.Sprite checksp = null;
		if (buy_price != null) {
			buy_price.spriteName = ""+
				string.Format(buy_price_string, SaveLoad.instance.Get_LangName());
			// If the atlas lacks the localized sprite, the en variant is used.
			checksp = buy_price.atlas.GetSprite(buy_price.spriteName);
			if(checksp==null) {
				buy_price.spriteName = ""+
					string.Format(buy_price_string, "en");
			}
			buy_price.MakePixelPerfect();
		}
		if (buy_text != null) {
				buy_text.spriteName = ""+
					string.Format(buy_text_string, SaveLoad.instance.Get_LangName());
			checksp = buy_text.atlas.GetSprite(buy_text.spriteName);
			if(checksp==null) {
				buy_text.spriteName = ""+
					string.Format(buy_text_string, "en");
			}
			buy_text.MakePixelPerfect();
		}
	}

	void Update () {
	
	}

	public void SetPromotion(string promotion_numberstring)
	{
		// int.Parse throws on text that is not an integer.
		SetPromotion (int.Parse (promotion_numberstring));
	}
	
	public void SetPromotion(int promotion_num)
	{
		// Zero or a negative percentage hides the promotion window.
		if (promotion_num > 0) {
			promotion_Window.SetActive(true);
			// Integer division truncates: item_Value 150 at 15 percent gives 2250 / 100 = 22.
			int add_value = item_Value * promotion_num / 100;
			promotion_Label.text = promotion_num.ToString () + " % BONUS";
			promotion_Add.text = "+" + add_value.ToString ();
		} else {
			promotion_Window.SetActive(false);
		}
	}
}

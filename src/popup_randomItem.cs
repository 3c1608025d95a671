/*
 * Shows a random item's localized name, description and helper image, and closes when OK or the
 * back key is pressed.
 */
using UnityEngine;

public class popup_randomItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		tk2dSprite btn_txt = GameObject.Find("confirm_txt").GetComponent<tk2dSprite>();
		// SetSprite returns false when the localized sprite is missing, which triggers the
		// fallback to the _en sprite.
		if(!btn_txt.SetSprite("but_txt_ok_"+SaveLoad.instance.Get_LangName()))
			btn_txt.SetSprite("but_txt_ok_en");
		
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "btn_yes");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void init(int num)
	{	
		tk2dSprite txt1 = GameObject.Find("pet_name").GetComponent<tk2dSprite>();
		tk2dSprite txt2 = GameObject.Find("pet_text").GetComponent<tk2dSprite>();

		if(!txt1.SetSprite("txt_randomitemname_"+(num)+"_"+SaveLoad.instance.Get_LangName()))
			txt1.SetSprite("txt_randomitemname_"+(num)+"_en");

		if(!txt2.SetSprite("txt_randomitemexp_"+(num)+"_"+SaveLoad.instance.Get_LangName()))
			txt2.SetSprite("txt_randomitemexp_"+(num)+"_en");

		tk2dSprite img = GameObject.Find("petImg_1").GetComponent<tk2dSprite>();
		// The image name is helper_ followed by the same number. For example, 3 gives helper_3.
		string sprite = "helper_"+num;
		img.SetSprite(sprite);
	}

	void btn_yes()
	{				
		androidMng.Instance.Delete_ProcCancel(this.gameObject);
		Destroy(this.gameObject);
	}
}

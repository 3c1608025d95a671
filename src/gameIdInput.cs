/*
 * Runs the ID entry screen. Start finds the InputLabel, creates a keyboard from the Resources
 * prefab and hooks its update and done callbacks. Each keystroke copies the keyboard's string into
 * the label. When input is done, the final string is copied, onInputOk fires, and the keyboard
 * object is destroyed. Set_Text picks the title and duplicate-ID sprites for the current language,
 * falls back to the English sprites when the atlas lacks them, shows or hides the duplicate
 * warning, and clears the label.
 */
using UnityEngine;

//! Input field.
[AddComponentMenu("NGUI/UI/Input (Basic)")]
public class gameIdInput : MonoBehaviour
{
	public UILabel inputid;
	public UILabel titleLabel;
	public UISprite sameID;
	public bool m_bValidInput = false;
	
	private GameObject m_objKeyboard;
	private engKeyboard m_csKeyboard;

	public delegate void delegateOnInpuOk();
	/// <summary>
	/// Called once when input finishes, before the keyboard is destroyed.
	/// </summary>
	public delegateOnInpuOk onInputOk = null;
	
	public void Set_Text(bool bDuplicate){
		// 언어별로...
		
		string _langString = androidMng.Instance.Get_LangSetting();
		UISprite spr = GameObject.Find("TitleText").GetComponent<UISprite> ();
		
		spr.spriteName = "txt_newid_" + _langString;
		UIAtlas.Sprite _spr = spr.atlas.GetSprite (spr.spriteName);
		// For example, if the atlas has no "txt_newid_" + code sprite, "txt_newid_en" is used.
		if (_spr == null)
						spr.spriteName = "txt_newid_en";		
		spr.MakePixelPerfect ();
		sameID.gameObject.SetActive(bDuplicate);
		sameID.spriteName = "txt_sameid_"+_langString;
		_spr = sameID.atlas.GetSprite(sameID.spriteName);
		if(_spr == null)
			sameID.spriteName = "txt_sameid_en";
		sameID.MakePixelPerfect();
		
		if (inputid != null)
		{
			inputid.text = "";
		}
	}
	
	void Start () 
	{
		inputid = GameObject.Find("InputLabel").gameObject.GetComponent<UILabel>();
		
		m_objKeyboard = (GameObject)Instantiate((GameObject)Resources.Load("prefabs/209_engKeyboard"));
		m_csKeyboard = m_objKeyboard.GetComponent<engKeyboard>();
		
		m_csKeyboard.onDoneInput = onDoneInput;
		m_csKeyboard.onUpdateInput = onUpdateInput;
		
		// Opens with the duplicate warning hidden and an empty label.
		Set_Text(false);
		m_bValidInput = false;
	}
	
	void onDoneInput(string str)
	{
		if (inputid != null)
		{
			// Reads the keyboard's own string rather than the str argument.
			inputid.text = m_csKeyboard.GetInputString();
		}
		
		if(onInputOk != null)
		{
			onInputOk();
		}
		
		// m_csKeyboard still points at the destroyed keyboard after this.
		Destroy(m_objKeyboard);
	}
	
	void onUpdateInput(string str)
	{
		if (inputid != null)
		{
			inputid.text = m_csKeyboard.GetInputString();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

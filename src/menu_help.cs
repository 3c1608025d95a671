/*
 * Runs a help overlay with three modes: an item picture chosen by index, a three-page guide with
 * dot indicators and arrows, and a how-to panel. Each Show method records its mode in m_helptype
 * and slides in both this object's panel and the mode's own panel through Util.Move_Panel.
 * Hide_Help, also reached through Set_Skip, slides out the panel for the recorded mode. The arrow
 * handlers change m_help_index and redraw through Update_PagePoint.
 */
using UnityEngine;

/// <summary>
/// Selects which panel Hide_Help closes; NULL is the field's default before any Show call, and in
/// that case all three panels are closed.
/// </summary>
public enum HELP_TYPE
{
	NULL  = 0,
	ITEM  = 1,
	PAGE  = 2,
	HOWTO = 3,
}

public class menu_help : MonoBehaviour {
	
	//===============================================================
	// VARIABLES.
	//---------------------------------------------------------------
	private HELP_TYPE 	m_helptype;
	/// <summary>
	/// Page shown in PAGE mode, kept between 0 and 2 by the arrow handlers.
	/// </summary>
	private int			m_help_index;

	//---------------------------------------------------------------
	void Start () {
		
	}

	//---------------------------------------------------------------
	public void Init()
	{
	}
	
	//===============================================================
	// SETTING HELP.
	//---------------------------------------------------------------
	void Show_ItemHelp(string _index)
	{
		m_helptype = HELP_TYPE.ITEM;
		Util.Move_Panel(gameObject.name, true);
		Util.Move_Panel("00_item_help_panel", true);
		// The index arrives as text, and int.Parse throws on anything that is not a whole number;
		// the number picks the sprite named loading_ plus that number.
		Init_SetItemHelp(int.Parse(_index));
	}
	
	//---------------------------------------------------------------
	public void Show_PageHelp()
	{
		m_helptype  = HELP_TYPE.PAGE;
		// Each opening of the page help starts again from the first page.
		m_help_index = 0;
		Util.Move_Panel(gameObject.name, true);
		Util.Move_Panel("01_start_help_panel", true);
		Update_PagePoint();
	}
	
	//---------------------------------------------------------------
	void Show_HowtoHelp()
	{
		m_helptype  = HELP_TYPE.HOWTO;
		Util.Move_Panel(gameObject.name, true);
		Util.Move_Panel("02_howto_help_panel", true);
	}
	
	//---------------------------------------------------------------
	void Hide_Help()
	{
		Util.Move_Panel(gameObject.name, false);
		switch (m_helptype) {
		case HELP_TYPE.NULL:
			Util.Move_Panel("00_item_help_panel", false);
			Util.Move_Panel("01_start_help_panel", false);
			Util.Move_Panel("02_howto_help_panel", false);
			break;
		case HELP_TYPE.ITEM:
			Util.Move_Panel("00_item_help_panel", false);
			break;
		case HELP_TYPE.PAGE:
			Util.Move_Panel("01_start_help_panel", false);
			break;
		case HELP_TYPE.HOWTO:
			Util.Move_Panel("02_howto_help_panel", false);
			// Only closing the how-to panel also moves the game to the VIEW_STAGEINFO state.
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.VIEW_STAGEINFO);
			break;
		}
	}
	
	//---------------------------------------------------------------
	void Init_SetItemHelp(int _index)
	{
		tk2dSprite img = GameObject.Find("01_help_img").GetComponent<tk2dSprite>();
		img.spriteId = img.GetSpriteIdByName("loading_" + _index);
	}

	//---------------------------------------------------------------
	void Update_PagePoint()
	{
		//-----------------------------------------------------------
		tk2dSprite texboard = GameObject.Find("00_help_page").GetComponent<tk2dSprite >();
		// Sprite names are one-based, so index 0 shows help_page_1 and index 2 shows help_page_3.
		texboard.spriteId = texboard.GetSpriteIdByName("help_page_" + (m_help_index + 1));

		//-----------------------------------------------------------
		tk2dSprite point;
		for (int i = 0; i < 3; ++i) {
			// Looks up the dots 10_help_point, 11_help_point and 12_help_point and gives the
			// active icon only to the dot matching the current page.
			point = GameObject.Find(("" + (10 + i) + "_help_point")).GetComponent<tk2dSprite>();
			if (m_help_index == i) {
				point.spriteId = point.GetSpriteIdByName(Get_IconName(1));
			}else {
				point.spriteId = point.GetSpriteIdByName(Get_IconName(0));
			}
		}

		//-----------------------------------------------------------
		tk2dSprite leftarrow  = GameObject.Find("01_help_arrawleft").GetComponent <tk2dSprite>();
		tk2dSprite rightarrow = GameObject.Find("02_help_arrawright").GetComponent<tk2dSprite>();
		// The left arrow is hidden on the first page and the right arrow on the last; any index
		// above 1 counts as the last page.
		if (m_help_index == 0) {
			leftarrow.renderer.enabled  = false;
			rightarrow.renderer.enabled = true;
		}else if (m_help_index == 1) {
			leftarrow.renderer.enabled  = true;
			rightarrow.renderer.enabled = true;
		}else {
			leftarrow.renderer.enabled  = true;
			rightarrow.renderer.enabled = false;
		}
	}

	//---------------------------------------------------------------
	string Get_IconName(int _index)
	{
		// Index 0 maps to page_control_1 and any other value maps to page_control_2.
		return "page_control_" + (_index == 0 ? "1" : "2");
	}

	//---------------------------------------------------------------
	void Set_LeftArraw()
	{
		m_help_index--;
		// Clamping means a press on the first page only redraws.
		m_help_index = Mathf.Max(m_help_index, 0);
		Update_PagePoint();
	}
	
	//---------------------------------------------------------------
	void Set_RightArrow()
	{
		m_help_index++;
		// Clamped to 2, so a press on the third page leaves the page unchanged.
		m_help_index = Mathf.Min(m_help_index, 2);
		Update_PagePoint();
	}
		
	//---------------------------------------------------------------
	void Set_Skip() {
		Hide_Help();
	}
}

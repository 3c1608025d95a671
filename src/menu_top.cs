/*
 * Fills the top bar with the saved gold and ruby totals, the level and an experience gauge, and
 * sends the ruby and gold buttons to GameManager.
 */
using UnityEngine;

public class menu_top : MonoBehaviour 
{	
	public UILabel gold_Label;
	public UILabel ruby_Label;
	public tk2dTextMesh level_textmesh;	

	public UILabel exp_Label;	
	
	public UIButton btn_ruby;
	public UIButton btn_gold;

	public UISprite expgauge;

	void Show_Top()
	{
		Util.Move_Panel(this.gameObject,true);

		Init_SetTop();
	}

	public void Init_SetTop()
	{
		// Inserts group separators every three digits, and the final 0 makes zero show as 0. For
		// example, 1234567 shows as 1,234,567.
		gold_Label.text = string.Format("{0:###,###,###,##0}",SaveLoad.instance.Load_Gold()); 
		ruby_Label.text = string.Format("{0:###,###,###,##0}",SaveLoad.instance.Load_Ruby()); 

		int level_parcentage = 0;
		float expgauge_scale = 3f;
		if(SaveLoad.instance.level_value > 0)
		{
			// Uses integer math. With level_value 50 and a level cap of 200, the percentage is 25
			// and the gauge x scale is 25*148/100 = 37. Results below 3 are raised to 3. At
			// level_value 0 the gauge stays at 3 and the label shows 0%.
			level_parcentage = (SaveLoad.instance.level_value*100) / Util.Check_MaxStetLv(SaveLoad.instance.Get_Level());
			
			expgauge_scale = (level_parcentage * 148) / 100;
			
			if(expgauge_scale < 3)
				expgauge_scale = 3;
		}
		
		expgauge.transform.localScale = new Vector3(expgauge_scale, expgauge.transform.localScale.y, expgauge.transform.localScale.z);

		level_textmesh.text = SaveLoad.instance.Get_Level()+string.Empty;
		level_textmesh.Commit();		
		
		exp_Label.text = level_parcentage+"%";

		// Moves the bar back to x=0, y=0 and keeps its current depth.
		this.gameObject.transform.localPosition = new Vector3(0,0,this.gameObject.transform.localPosition.z);
	}

	void Hide_Top()
	{
		Util.Move_Panel(this.gameObject,false);
	}

	void Set_Ruby()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find("GameManager").GetComponent<GameManager>().Set_Ruby();
	}

	void Set_Gold()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		GameObject.Find("GameManager").GetComponent<GameManager>().Set_Gold();
	}
}

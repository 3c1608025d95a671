/*
 * Confirms a free ruby or coin reward. setType chooses the currency, and setCount stores the
 * amount and writes the message. btn_yes adds the amount, saves, refreshes the top bar through the
 * ITEM_TABLE object and destroys the popup.
 */
using UnityEngine;

public class popup_cpi : MonoBehaviour {

	private int cpi_count;
	private string type=string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setType(string str)
	{
		type = str;
	}
	
	/// <summary>
	/// setType must run first, because a type other than ruby or coin leaves the message text
	/// unchanged.
	/// </summary>
	private void setCount(int count)
	{
		cpi_count = count;
		tk2dTextMesh _txt = base.gameObject.transform.FindChild("popup_cpi_text").GetComponent<tk2dTextMesh>();
		if (type == "ruby") {
			_txt.text = (count + " 무료 루비 보상 지급이 완료되었습니다. 이용해 주셔서 감사합니다.");	
		} else if (type == "coin") {
			_txt.text = (count + " 무료 코인 보상 지급이 완료되었습니다. 이용해 주셔서 감사합니다.");	
		}
		
		_txt.Commit ();
		// Moves the popup back in depth by the amount. For example, 50 lowers z by 50.
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z - count);
	}
	
	void btn_yes()
	{
		if(type == "ruby")
		{
			SaveLoad.instance.Save_Ruby(SaveLoad.instance.Load_Ruby() + cpi_count);	
		}
		else if(type == "coin") {
			SaveLoad.instance.Save_Gold(SaveLoad.instance.Load_Gold() + cpi_count);
		}
		
		SaveLoad.instance.Save_Data();
		
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);

		Destroy(this.gameObject);
	}
}

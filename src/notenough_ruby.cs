/*
 * Not-enough-ruby popup: InSide slides it in and registers OutSide as the back handler with
 * androidMng; OK opens the ruby panel and closing reopens the revival popup, both unregistering
 * the handler first.
 */
using UnityEngine;

public class notenough_ruby : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Set_Popup_Ok()
    {
        Util.Move_Panel(gameObject,false);
        androidMng.Instance.Delete_ProcCancel(gameObject);
		Gameruby gs = GameObject.Find("19_Ruby_Panel").GetComponent<Gameruby>();   
		gs.InSide();
    }
    public void InSide()
    {
        Util.Move_Panel(gameObject,true);
        androidMng.Instance.Insert_ProcCancel(gameObject, "OutSide");
    }
    public void OutSide()
    {
        Util.Move_Panel(gameObject,false);
        androidMng.Instance.Delete_ProcCancel(gameObject);

        revival_popup gs = GameObject.Find("16_1up_popup_panel").GetComponent<revival_popup>();
        gs.InSide();
    }
}

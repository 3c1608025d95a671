using UnityEngine;

/// <summary>
/// Short purchase notice that hides itself 0.75 s after Show; calling Show again restarts the
/// timer.
/// </summary>
public class buyitem_panel : MonoBehaviour {

	private float time;
	private bool bShow;

	// Use this for initialization
	void Start () {
		Hide();
	}
	
	// Update is called once per frame
	void Update () {
		if(bShow){
			if(Time.time - time >= 0.75f){
				Hide();
			}
		}
	}

	public void Hide(){
		bShow = false;
		Util.Move_Panel(this.gameObject, bShow);
	}

	public void Show(){
		bShow = true;
		time = Time.time;
		Util.Move_Panel(this.gameObject, bShow);
	}
}

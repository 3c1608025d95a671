using UnityEngine;

public class HeroWindow : MonoBehaviour
{
	public GameObject herolist;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Show(bool flag)
	{
		// The hero list panel moves together with this window.
		Util.Move_Panel(this.gameObject, flag);
		Util.Move_Panel(herolist, flag);
	}
}

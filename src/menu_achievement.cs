using UnityEngine;

// 성과를 누르면 활성된다.
public class menu_achievement : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}


}

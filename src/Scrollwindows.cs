/*
 * Draws an immediate-mode test GUI: a horizontal scrollbar ranging from 0 to 10, and an editable
 * text area inside a 200x200 scroll view over 190x400 content.
 */
using UnityEngine;

public class Scrollwindows : MonoBehaviour {
	
private float hScrollbarValue;
public Vector2 scrollPostion = Vector2.zero;
private string innerText = "Found me!";
 
void OnGUI()
{
	// Each result is stored back into its field, so user changes last across OnGUI passes.
	hScrollbarValue = GUI.HorizontalScrollbar(new Rect(600, 350, 100, 30), hScrollbarValue, 1.0f, 0.0f, 10.0f);
	scrollPostion = GUI.BeginScrollView(new Rect(600, 400, 200, 200), scrollPostion, new Rect(0, 0, 190, 400));
	innerText = GUI.TextArea(new Rect(0, 0, 200, 200), innerText);
    GUI.EndScrollView();
}
 
	void Start () {
	 
	}
	 
	// Update is called once per frame
	void Update () {

	}
}

/*
 * Lays out a nine-piece popup frame once in Awake. The stored width and height are first rounded
 * up to even whole numbers. Nine scene objects named popup_tile1 to popup_tile9 are then placed as
 * corners, edges and centre. Corners keep their scale, edge pieces stretch along one axis and the
 * centre stretches along both, so together they fill m_Width by m_Height in local units. Start and
 * Update do nothing.
 */
using UnityEngine;

public class commonPopup : MonoBehaviour {

	public float m_Width;				// popup size.
	public float m_Height;

	//===============================================================
	// AWAKE.
	//---------------------------------------------------------------
	void Awake() {
		
		//-----------------------------------------------------------
		Transform trans;
		// Truncates, then rounds up to even and writes the result back into the public fields, so
		// the halving below and any later reads use whole numbers; 301.7 becomes 301, then ((301 +
		// 1) / 2) * 2 = 302, while 300 stays 300.
		int 	Width  = (int)m_Width;
		int 	Height = (int)m_Height;
		m_Width  = ((Width  + 1) / 2) * 2;
		m_Height = ((Height + 1) / 2) * 2;

		//-----------------------------------------------------------
		// Left Top.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile1").GetComponent<Transform>();
		// GameObject.Find searches the whole scene by name and returns null when nothing matches,
		// which makes GetComponent fail; each corner's centre sits 32 units in from both edges it
		// touches.
		trans.localPosition = new Vector3(-m_Width/2 + 32,
		                                   m_Height/2 - 32, 0.0f);
		
		//-----------------------------------------------------------
		// Center Top.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile2").GetComponent<Transform>();
		trans.localPosition = new Vector3(0.0f, m_Height/2 - 32, 0.0f);
		// A scale of 1 spans 64 units here, so the strip covers the width left between two
		// corners; for m_Width 320 the scale is (320 - 128) / 64 = 3, and at 128 it is zero.
		trans.localScale = new Vector3((m_Width - 128.0f) / 64.0f, 1.0f, 1.0f);
		
		//-----------------------------------------------------------
		// Right Top.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile3").GetComponent<Transform>();
		trans.localPosition = new Vector3(m_Width/2 - 32, m_Height/2 - 32, 0.0f);
		
		//-----------------------------------------------------------
		// Left Center.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile4").GetComponent<Transform>();
		trans.localPosition = new Vector3(-m_Width/2 + 32, 0.0f, 0.0f);
		// Same rule on the vertical axis: the height minus both corners, divided by 64, so
		// m_Height 256 gives a scale of 2.
		trans.localScale = new Vector3(1.0f, (m_Height - 128.0f) / 64.0f, 1.0f);
		
		//-----------------------------------------------------------
		// Center.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile5").GetComponent<Transform>();
		trans.localPosition = new Vector3(0.0f, 0.0f,  0.0f);
		// The centre stays at the origin and uses the same factors as the edge strips on each
		// axis, so its borders meet theirs.
		trans.localScale = new Vector3((m_Width - 128.0f) / 64.0f, (m_Height - 128.0f) / 64.0f, 1.0f);
		
		//-----------------------------------------------------------
		// Right Center.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile6").GetComponent<Transform>();
		trans.localPosition = new Vector3(m_Width/2 - 32, 0.0f, 0.0f);
		trans.localScale = new Vector3(1.0f, (m_Height - 128.0f) / 64.0f, 1.0f);
		
		//-----------------------------------------------------------
		// Left Bottom.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile7").GetComponent<Transform>();
		trans.localPosition = new Vector3(-m_Width/2 + 32, -m_Height/2 + 32, 0.0f);
		
		//-----------------------------------------------------------
		// Center Bottom.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile8").GetComponent<Transform>();
		trans.localPosition = new Vector3(0.0f, -m_Height/2 + 32, 0.0f);
		trans.localScale = new Vector3((m_Width - 128.0f) / 64.0f, 1.0f, 1.0f);
		
		//-----------------------------------------------------------
		// Right Bottom.
		//-----------------------------------------------------------
		trans = GameObject.Find("popup_tile9").GetComponent<Transform>();
		trans.localPosition = new Vector3(m_Width/2 - 32, -m_Height/2 + 32, 0.0f);
	}
	
	//===============================================================
	void Start () {
		
	}
	
	//---------------------------------------------------------------
	void Update () {
		
	}
}

/*
 * Scrolls five background layers horizontally, opposite to the player bar, for a parallax effect
 * while the game is running. `Init_BackGround` must fill the layer array before play starts.
 */
using UnityEngine;

public class background_script : MonoBehaviour {


	private Transform[] m_layer;
	private int m_layercount = 5;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(BaseGame.game_state == GAME_STATE.GAME) {
			for(int i=0; i< m_layercount; i++) {
				// Nearer indices move more. With the player at x=200, layer 0 goes to −1.0 and
				// layer 4 goes to −0.2.
				m_layer[i].position = new Vector3(bar_script.obj_player.position.x * -((m_layercount-i) * 0.001f), m_layer[i].position.y, m_layer[i].position.z);
			}
		}
	}

	public void Init_BackGround()
	{
		if(m_layer == null)
		{
			m_layer = new Transform[m_layercount];
			for(int i=0; i<5; i++) {
				m_layer[i] = GameObject.Find ("05_background_layer"+(i+1)).GetComponent<Transform>();
			}
		}
	}

	public void Destroy_BackGround()
	{
		if(m_layer != null)
		{
			for(int i=0; i<5; i++) {
				m_layer[i] = null;
			}
			m_layer = null;
		}
	}

}

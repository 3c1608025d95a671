/*
 * Drives a laser attack that fires while the board's tiles are stopped. Start registers the
 * component in BaseGame and hooks animation callbacks on the mover_lazer sprite, and
 * Set_ActiveLazer plays and shows it or stops and hides it. Each lazer_shot frame event spawns a
 * shot; the clip ending or the tiles moving again turns it off.
 */
using UnityEngine;

public class lazer_script : MonoBehaviour {
    bool m_isActive = false;

    public GameObject lazer_prefabs;
    public GameObject lazer_parent;

    tk2dAnimatedSprite m_lazer;
	// Use this for initialization
	void Start () {
        BaseGame.lazerscript = GetComponent<lazer_script>();

        m_lazer = GameObject.Find("mover_lazer").GetComponent<tk2dAnimatedSprite>();
        m_lazer.animationEventDelegate = Delegate_LazerEvent;
        m_lazer.animationCompleteDelegate = Delegate_LazerComplete;
	}
	
	// Update is called once per frame
	void Update () {
        // Any tile move state other than STOP cancels the laser on the next frame.
        if (m_isActive && BaseGame.boardcontrol.tile_movestate != TILE_SPEED_STATE.STOP) {
            Set_ActiveLazer(false);
        }
	}
    public void Set_ActiveLazer(bool _isActive) {
        m_isActive = _isActive;
        if( _isActive) {
            m_lazer.renderer.enabled = true;
            m_lazer.Play("chr7_head_fire");
        }
        else {
            m_lazer.Stop();
            m_lazer.renderer.enabled = false;
        }
    }
    void Delegate_LazerEvent(tk2dAnimatedSprite sprite,tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        switch (frame.eventInfo)
        {
            case "lazer_shot":
                Lazer_shooting();
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_CHR7_LAZER);
                break;
        }
    }
    void Delegate_LazerComplete(tk2dAnimatedSprite sprite,int clipId) {
        Set_ActiveLazer(false);
    }
    void Lazer_shooting()
    {
        // Each shot is a new instance under lazer_parent; Set_Create has to come before
        // Set_Active, which uses the transform it caches.
        GameObject lazer_data = Instantiate(lazer_prefabs) as GameObject;
        lazer_data.transform.parent = lazer_parent.transform;
        lazershot_script shotscript = lazer_data.GetComponent<lazershot_script>();
        shotscript.Set_Create();
        shotscript.Set_Active(true,true);
    }
}

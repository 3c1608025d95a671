/*
 * A single laser shot: Set_Create caches the transform and parks the shot at (0, 40, 100), and
 * Set_Active(true, …) puts it just above the player, after which Update raises it every unpaused
 * frame.
 */
using UnityEngine;

public class lazershot_script : MonoBehaviour {
    bool isMove = false;
    bool isActive = false;
    Transform myTransform;
    Vector3 myPosition;

    /// <summary>
    /// Units moved up per frame, not scaled by frame time, so the speed follows the frame rate.
    /// </summary>
    float bullet_speed = 18.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!BaseGame.isPause) {
            if (isMove) {
                myPosition.y += bullet_speed;
                myTransform.position = myPosition;
            }
        }
	}

    public void Set_Create()
    {
        myTransform = transform;
        Set_Active(false,false);
    }
    public void Set_Active(bool _isset, bool _isleft)
    {
        isActive = _isset;
        isMove = _isset;
        if (_isset)
        {
            // Starts 12 units above the player and 2 further along z; myPosition then holds the
            // position Update advances.
            myTransform.position = new Vector3(bar_script.obj_player.position.x, bar_script.obj_player.position.y + 12f, bar_script.obj_player.position.z + 2f);
        }
        else
        {
            myTransform.position = new Vector3(0, 40, 100);
        }
        myPosition = myTransform.position;
    }

    public bool Get_Active()
    {
        return isActive;
    }
    void OnTriggerEnter( Collider other)
    {
        if( other.gameObject.tag != "up_block" )
        {
            if (other.gameObject.tag == "block_obj" )
            {               
            }            
        }
        
    }
}

/*
 * Moves a pooled bullet straight up while it is active and the game is not paused. Set_Active
 * either places it beside the player or parks it at (0, 40, 100), and touching a block or up block
 * deactivates it.
 */
using UnityEngine;

public class bullet_script : MonoBehaviour
{
    private bool isMove;
    private bool isActive;
    private float bullet_speed = 18f;
    private Transform myTransform;
    private Vector3 myPosition;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // puase check
        if (BaseGame.isPause == false)
        {
            if (isMove == true)
            {
                // Speed is per frame and not scaled by time, so 18 units are added every frame.
                myPosition.y += bullet_speed;
                myTransform.position = myPosition;
            }
        }
    }

    /// <summary>
    /// Must run before Update or Set_Active moves the bullet, since both use myTransform.
    /// </summary>
    public void Set_Create()
    {
        myTransform = transform;
        Set_Active(false, false);
    }

    // Set activation
    public void Set_Active(bool _isset, bool _isleft)
    {
        isActive = _isset;
        isMove = _isset;
        if (_isset == true){
            // The bullet starts 18 units left or right of the player, 12 above and 2 further in z.
            myTransform.position = new Vector3(bar_script.obj_player.position.x + (_isleft == true ? -18 : 18), bar_script.obj_player.position.y + 12f, bar_script.obj_player.position.z + 2f);
        }else{
            myTransform.position = new Vector3(0,40,100);
        }
        // Resyncs myPosition so Update continues from the new spot.
        myPosition = myTransform.position;
    }
    public bool Get_Active()
    {
        return isActive;
    }

    // onCollision
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "up_block" || other.gameObject.tag == "block_obj"){
            Set_Active(false, false);
        }
    }
}

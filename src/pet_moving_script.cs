/*
 * A pet that bobs between y -378 and -358 at 0.3 units per frame, while each frame easing 15% of
 * the way toward a point 60 units right of the mover_bar hero, with its z one less than the
 * hero's.
 */
using UnityEngine;

public class pet_moving_script : MonoBehaviour {
    public GameObject hero;
    bool down;
    float p;
    float depth;
	// Use this for initialization
	void Start () {
        p = gameObject.transform.localPosition.y;
        down = true;
	}
    void Awake()
    {
        BaseGame.petMove = GetComponent<pet_moving_script>();
        hero = GameObject.Find("mover_bar");
    }
	// Update is called once per frame
	void Update () {
        
        if(down)
        {
            p -= 0.3f;
        }
        else
        {
            p += 0.3f;
        }
        depth = hero.transform.localPosition.z;
        // Hero at x 100 and pet at 100 give a target of 160, so the pet moves 9.
        float distance = 0.15f * (hero.transform.localPosition.x +60-gameObject.transform.localPosition.x);
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + distance, p, depth-1);
        if(gameObject.transform.localPosition.y<-378)
        {
            down = false;
        }
        else if(gameObject.transform.localPosition.y >-358)
        {
            down = true;
        }
	}
}

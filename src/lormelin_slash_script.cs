using UnityEngine;

public class lormelin_slash_script : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // This scene only forwards to build index 2 at start.
        Application.LoadLevel(2);
	}
}

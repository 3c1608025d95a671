using UnityEngine;

public class warningwall_script : MonoBehaviour
{
	public bool Show;
}

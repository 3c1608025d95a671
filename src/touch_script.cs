using UnityEngine;

public class touch_script : MonoBehaviour
{
	public static Transform bar_ui_transform;

	void Init_Touch()
	{
	}
}

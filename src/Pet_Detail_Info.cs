using UnityEngine;

public class Pet_Detail_Info : MonoBehaviour
{
	public void Show(int _index)
	{
	}
}

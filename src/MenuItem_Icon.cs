using UnityEngine;

public class MenuItem_Icon : MonoBehaviour
{
	public void SetIcon(int _value)
	{
	}

	public void SetIcon(string _id)
	{
	}

	public new int GetType()
	{
		return 0;
	}

	public int Getlevel()
	{
		return 0;
	}

	public int GetItem()
	{
		return 0;
	}
}

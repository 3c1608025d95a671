using UnityEngine;

public class title_script : MonoBehaviour
{
	public void Init()
	{
	}

	void Change_TitleImage2CountryCode()
	{
	}
}

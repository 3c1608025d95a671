using UnityEngine;

public class shop_pet : MonoBehaviour
{
	public void Init()
	{
	}

	public void Show_ShopPet()
	{
	}
}

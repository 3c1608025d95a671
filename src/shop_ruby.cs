using UnityEngine;

public class shop_ruby : MonoBehaviour
{
	public void SetPromotion()
	{
	}
}

using UnityEngine;

public class pet_script : MonoBehaviour
{
	public void Set_PetCreate(PET_KIND _kind)
	{
	}

	public void Set_Active(bool _isActive)
	{
	}

	public Vector3 Get_Position()
	{
		return transform.position;
	}

	public void Set_WaponState(bool _isset)
	{
	}
}

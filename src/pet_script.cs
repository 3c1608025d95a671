using UnityEngine;

/// <summary>
/// The helper the mystery box gives for one round (chick, mole, rabbit or bird). It stays beside
/// the paddle, new balls from items start above it, and in show time it plays its weapon.
/// </summary>
public class pet_script : MonoBehaviour
{
	private PET_KIND m_kind = PET_KIND.NULL;
	private tk2dAnimatedSprite m_ani;

	void Awake()
	{
		BaseGame.petscript = GetComponent<pet_script>();
		m_ani = GetComponent<tk2dAnimatedSprite>();
	}

	public void Set_PetCreate(PET_KIND _kind)
	{
		m_kind = _kind;
		Set_Active(_kind != PET_KIND.NULL);
		if (_kind != PET_KIND.NULL) m_ani.Play("helper_" + (int)_kind);
	}

	public void Set_Active(bool _isActive)
	{
		renderer.enabled = _isActive && m_kind != PET_KIND.NULL;
	}

	public Vector3 Get_Position()
	{
		return transform.position;
	}

	// 쇼타임 기관총
	public void Set_WaponState(bool _isset)
	{
		if (m_kind == PET_KIND.NULL) return;
		m_ani.Play("helper_" + (int)m_kind + (_isset ? "_wapon" : string.Empty));
	}
}

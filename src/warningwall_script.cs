using UnityEngine;

/// <summary>
/// The warning flash on the bottom wall, shown for a second when the last ball is lost.
/// </summary>
public class warningwall_script : MonoBehaviour
{
	private float m_fShowTime = -1f;

	void Awake()
	{
		BaseGame.warningwall = GetComponent<warningwall_script>();
	}

	public bool Show
	{
		set
		{
			renderer.enabled = value;
			m_fShowTime = value ? Time.time : -1f;
		}
	}

	void Update()
	{
		if (m_fShowTime >= 0f && Time.time - m_fShowTime > 1f)
		{
			Show = false;
		}
	}
}

using UnityEngine;

/// <summary>
/// A slot of the item menu: the icon of a skill, a shop item or the helper the mystery box gave,
/// with the count of that item in stock. m_type and m_level are the slot's own (set in the prefab).
/// </summary>
public class MenuItem_Icon : MonoBehaviour
{
	public UISprite m_icon;
	public UILabel m_count;
	public int m_type;
	public int m_level;

	private int m_item = 0;

	// 보유 개수 (0 이하면 숨김)
	public void SetIcon(int _value)
	{
		m_item = _value;
		m_count.text = (_value > 0) ? _value.ToString() : string.Empty;
	}

	public void SetIcon(string _id)
	{
		m_icon.spriteName = _id;
		m_icon.MakePixelPerfect();
	}

	public new int GetType()
	{
		return m_type;
	}

	public int Getlevel()
	{
		return m_level;
	}

	public int GetItem()
	{
		return m_item;
	}
}

// Stand-in for the NGUI user-interface library: widgets as plain data (nothing is drawn), the
// button message (a click sends functionName to target), the position tween (after its duration
// callWhenFinished goes to eventReceiver), and the NGUITools and NGUIMath helpers the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	/// <summary>
	/// Does nothing in this stub, while NGUI's MakePixelPerfect resizes the widget to the pixel
	/// size of its sprite or texture.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget
{
	public Material material;

	public Texture mainTexture
	{
		get { return material == null ? null : material.mainTexture; }
		set
		{
			if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored"));
			material.mainTexture = value;
		}
	}
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = string.Empty;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	// The sprite of that name if the atlas holds one, else null.
	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}

public class UIButton : MonoBehaviour { }

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// What NGUI's camera sends to the widget under a tap.
	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target == null ? gameObject : target).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Always zero in this stub, so nothing is pulled back inside the clip area; NGUI computes the
	/// offset that keeps the bounds within the panel's clipping.
	/// </summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;

	/// <summary>
	/// Clears the flag without moving any child, unlike NGUI's grid, which repositions its children
	/// when repositionNow is set.
	/// </summary>
	void Update() { repositionNow = false; }
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIPanel panel;
	public Vector3 scale = Vector3.one;

	public void ResetPosition() { }
}

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method;
	public Style style;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	[NonSerialized] float m_factor;

	protected virtual void OnUpdate(float factor) { }

	void Update()
	{
		m_factor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (style == Style.Once && m_factor >= 1f)
		{
			OnUpdate(1f);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		float f = m_factor % 2f;
		OnUpdate(style == Style.PingPong && f > 1f ? 2f - f : f % 1f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		// Returns a zero-size box at the child's position, whereas NGUI's version encloses every
		// widget under the child.
		return new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
	}
}

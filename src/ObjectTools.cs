using UnityEngine;

public class ObjectTools
{
	/// <summary>
	/// The first object of that name under _parent, at any depth.
	/// </summary>
	public static GameObject findChild(GameObject _parent, string _name)
	{
		foreach (Transform child in _parent.transform)
		{
			if (child.name == _name) return child.gameObject;
			GameObject found = findChild(child.gameObject, _name);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Shows or hides the renderers of the object's children.
	/// </summary>
	public static void Show_ChildRenderer(GameObject _obj, bool _isView)
	{
		foreach (Renderer r in _obj.GetComponentsInChildren<Renderer>())
		{
			if (r.gameObject != _obj) r.enabled = _isView;
		}
	}
}

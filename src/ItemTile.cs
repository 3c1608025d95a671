using UnityEngine;

/// <summary>
/// A falling item and its script. The item is made ready in the pool, inactive.
/// </summary>
public class ItemTile
{
	public GameObject Itemobj;
	public item_script itemScript;

	public ItemTile(GameObject _obj, ITEM_KIND _kind)
	{
		Itemobj = _obj;
		itemScript = _obj.GetComponent<item_script>();
		itemScript.Set_ItemCreate(_kind);
	}
}

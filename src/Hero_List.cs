/*
 * Builds a vertical list of 14 hero cards from a prefab, placed 165 units apart and named hero_1
 * to hero_14. Each card is given CHR_KIND i, then the UIGrid is told to reposition.
 */
using UnityEngine;

public class Hero_List : MonoBehaviour
{
	public GameObject hero_prefabs;
	void Start ()
	{
		for (int i = 0; i < 14; i ++)
		{
			GameObject child = NGUITools.AddChild(gameObject, hero_prefabs);
			child.transform.localPosition = new Vector3(0, (-165*i), 0);
			child.name = "hero_" + string.Format("{0:###}", i+1);
			child.transform.FindChild("panel").GetComponent<HeroInfo>().SetInfo((CHR_KIND)i);
		}
		gameObject.GetComponent<UIGrid>().repositionNow = true;

	}

    void Update()
    {

    }

}

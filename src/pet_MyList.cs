/*
 * Builds a vertical list of owned pets from the 21 pet_shop entries, creating one prefab row per
 * nonzero entry, spaced 165 units apart. Update adds any missing rows whenever the owned count
 * changes, and petListUPdate appends one row. The parent drag panel's vertical scale is set to 0
 * for fewer than four rows and to 1 once more than three exist.
 */
using UnityEngine;

public class pet_MyList : MonoBehaviour {

	public GameObject pet_prefabs;
	private int pet_count=0;

	// Use this for initialization
	void Start () {
		for (int n=0; n<21; n++) {
			if(SaveLoad.instance.pet_shop[n]!=0)
			{
				GameObject pet = NGUITools.AddChild (gameObject, pet_prefabs);
				pet.transform.localPosition = new Vector3(0, -165*pet_count, 0);
				// Format {0:###} writes the number unpadded, e.g. n 4 gives pet_5. Update finds
				// existing rows by this name.
				pet.name = "pet_"+string.Format("{0:###}", n+1);
				
				pet.transform.FindChild("panel").GetComponent<pet_list_info>().SetInfo((SHOP_PET)n);
				pet_count++;
			}
		}
		
		gameObject.GetComponent<UIGrid> ().repositionNow = true;
		
		// 갯수가 적으면 커지지 않도록 처리한다
		if (pet_count < 4) {
			transform.parent.GetComponent<UIDraggablePanel>().scale.y = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// A count mismatch triggers a rescan. Rows already present are kept, and only missing ones
		// are created.
		if (pet_count != SaveLoad.instance.GetCountPet()) {
			pet_count=0;
			for (int n=0; n<21; n++) {
				if(SaveLoad.instance.pet_shop[n]!=0)
				{
					if(GameObject.Find("pet_"+string.Format("{0:###}", n+1))==null)
					{
						GameObject pet = NGUITools.AddChild (gameObject, pet_prefabs);
						pet.transform.localPosition = new Vector3(0, -165*pet_count, 0);
						pet.name = "pet_"+string.Format("{0:###}", n+1);

						pet.transform.FindChild("panel").GetComponent<pet_list_info>().SetInfo((SHOP_PET)n);
					}

					// Existing rows are counted too, so new rows are placed after them and
					// pet_count ends equal to the number of owned pets.
					pet_count++;
				}
			}

			gameObject.GetComponent<UIGrid> ().repositionNow = true;
			// 갯수가 적으면 커지지 않도록 처리한다
			if (pet_count> 3) {
				transform.parent.GetComponent<UIDraggablePanel>().scale.y = 1;
			}
		}
	}

	void petListUPdate(int index)
	{
		// Appends a row for index at the next slot and raises pet_count, keeping Update's count
		// comparison in step.
		GameObject pet = NGUITools.AddChild (gameObject, pet_prefabs);
		pet.transform.localPosition = new Vector3(0, -165*pet_count, 0);
		pet.name = "pet_"+string.Format("{0:###}", index+1);
		
		pet.transform.FindChild("panel").GetComponent<pet_list_info>().SetInfo((SHOP_PET)index);
		pet_count++;
		
		gameObject.GetComponent<UIGrid> ().repositionNow = true;
		
		// 갯수가 적으면 커지지 않도록 처리한다
		if (pet_count > 3) {
			transform.parent.GetComponent<UIDraggablePanel>().scale.y = 1;
		}
	}
}

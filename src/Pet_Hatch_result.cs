/*
 * Shows the result of a hatch. A valid pet index shows that pet with its grade sprite. An index of
 * -1 instead adds gold by hatch type, saves and refreshes the item table. Closing sends
 * TargetFunctionName to Target.
 */
using UnityEngine;

public class Pet_Hatch_result : MonoBehaviour {

	public GameObject Target;
	/// <summary>
	/// Name of the message that Close sends to Target with SendMessage.
	/// </summary>
	public string TargetFunctionName;

	public GameObject pet;
	public GameObject gold;
	public UISprite _petsprite;
	public UISprite _gradesprite;
	public tk2dBaseSprite _gold;

	
	void Start () {
	
	}

	void Update () {
	
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		Close ();
	}

	void Close()
	{
		Util.Move_Panel (gameObject, false);
		Target.SendMessage(TargetFunctionName);
	}

	public void Set_result(HATCH_TYPE type, int pet_index, bool IsLevelUp)
	{
		// A pet_index of -1 selects the gold branch.
		if (pet_index != -1) {
			pet.SetActive (true);
			gold.SetActive (false);
			// Sprite names are one-based: pet_index 0 shows pet_1.
			_petsprite.spriteName = "pet_"+(pet_index+1);
			_petsprite.MakePixelPerfect();
			_gradesprite.spriteName = "grade_sm_" + DataManager.instance.Get_Pet_grade(pet_index);
			_gradesprite.MakePixelPerfect();
			// Only one of the two labels is rendered: "upgrade" when the pet levelled up, "new"
			// otherwise.
			GameObject.Find("04_text_new").renderer.enabled = !IsLevelUp;
			GameObject.Find("04_text_upgrade").renderer.enabled = IsLevelUp;
		} else {
			pet.SetActive (false);
			gold.SetActive (true);
			// Gold by type: PET_R 3000, PET_RS and PET_RANDOM 5000, PET_SSP 10000. Any other type
			// adds nothing and leaves the gold sprite as it was.
			if (type == HATCH_TYPE.PET_R) {
				SaveLoad.instance.Plus_Gold (3000);
				_gold.SetSprite("box_price_4");
			}
			else if (type == HATCH_TYPE.PET_RS) {
				SaveLoad.instance.Plus_Gold (5000);
				_gold.SetSprite("box_price_5");
			}
			else if (type == HATCH_TYPE.PET_SSP) {
				SaveLoad.instance.Plus_Gold (10000);
				_gold.SetSprite("box_price_6");
			} else if (type == HATCH_TYPE.PET_RANDOM)
			{
				SaveLoad.instance.Plus_Gold (5000);
				_gold.SetSprite("box_price_5");
			}

			// The callback is assigned before Save_Data, so a save reply routed to onSaveData is
			// handled here.
			netManager.Instance.onSaveData = new netManager.delegateReceiveBuff(onSaveData);
			SaveLoad.instance.Save_Data();
			
			
			// The table tagged ITEM_TABLE is told to run Init_SetTop after the gold change.
			GameObject.FindGameObjectWithTag ("ITEM_TABLE").SendMessage ("Init_SetTop");
		}
	}

	/// <summary>
	/// Only disconnects; the received buffer is not read.
	/// </summary>
	void onSaveData(byte[] buff) {
		netManager.Instance.Disconnect();
		
	}
}

using UnityEngine;

/// <summary>
/// The pet panel of the title screen: the owned pets (pet_MyList), the collection (pet_item), the
/// detail panel and the eggs. An egg gives a pet of its grades: a new one joins the list, an owned
/// one goes up a level, and one already at the top level gives the gold Pet_Hatch_result pays.
/// </summary>
public class shop_pet : MonoBehaviour
{
	private const int PET_COUNT = 21;
	private const int PET_MAXLEVEL = 10;

	// 알 가격 (루비) : R, RS, SSP, RANDOM
	private int[] _priceEgg = { 10, 20, 50, 30 };

	public Pet_Hatch_result hatchResult;

	private GameObject mGameController;
	private HATCH_TYPE m_hatchType;
	private int m_hatchPet = -1;
	private bool m_hatchLevelUp = false;

	public void Init()
	{
		mGameController = GameObject.FindGameObjectWithTag("GameController");
	}

	public void Show_ShopPet()
	{
		Util.Move_Panel(gameObject.name, true);
		androidMng.Instance.Insert_ProcCancel(gameObject, "Set_Mainmenu");
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Set_Mainmenu();
	}

	void Set_Mainmenu()
	{
		mGameController.SendMessage("ChangeMode",
			new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU));
	}

	public void Set_SelectPet(int _index)
	{
		BaseGame.SetSelect_pet(_index);
		SaveLoad.instance.selectpet = _index;

		netManager.Instance.onSaveData = null;
		SaveLoad.instance.Save_Data();
	}

	void Set_Hatch_R() { Set_Hatch(HATCH_TYPE.PET_R); }
	void Set_Hatch_RS() { Set_Hatch(HATCH_TYPE.PET_RS); }
	void Set_Hatch_SSP() { Set_Hatch(HATCH_TYPE.PET_SSP); }
	void Set_Hatch_Random() { Set_Hatch(HATCH_TYPE.PET_RANDOM); }

	// 알의 등급에 맞는 펫인지
	bool Check_HatchGrade(HATCH_TYPE _type, int _pet)
	{
		string grade = DataManager.instance.Get_Pet_grade(_pet);
		switch (_type)
		{
			case HATCH_TYPE.PET_R: return grade == "r";
			case HATCH_TYPE.PET_RS: return grade == "r" || grade == "s";
			case HATCH_TYPE.PET_SSP: return grade == "s" || grade == "ss";
		}
		return true;
	}

	void Set_Hatch(HATCH_TYPE _type)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		if (!SaveLoad.instance.Use_Ruby(_priceEgg[(int)_type]))
		{
			GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_RUBY);
			return;
		}

		int pet;
		do
		{
			pet = Random.Range(0, PET_COUNT);
		} while (!Check_HatchGrade(_type, pet));

		m_hatchType = _type;
		m_hatchPet = pet;
		m_hatchLevelUp = false;
		if (SaveLoad.instance.pet_shop[pet] == 0)
		{
			SaveLoad.instance.pet_buy[pet] = 1;
			SaveLoad.instance.pet_shop[pet] = 1;
			SaveLoad.instance.pet_level[pet] = 1;
		}
		else if (SaveLoad.instance.pet_level[pet] < PET_MAXLEVEL)
		{
			SaveLoad.instance.pet_level[pet]++;
			m_hatchLevelUp = true;
		}
		else
		{
			// 최고 레벨이면 골드로 돌려준다
			m_hatchPet = -1;
		}

		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
		netManager.Instance.onBuyItem = onBuyItem;
		netManager.Instance.Send_BuyItem(8000 + (int)_type);
	}

	void onBuyItem(byte[] buff)
	{
		netManager.Instance.onBuyItem = null;
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMBUY);
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);

		Util.Move_Panel(hatchResult.gameObject, true);
		hatchResult.Target = gameObject;
		hatchResult.TargetFunctionName = "Hatch_Close";
		hatchResult.Set_result(m_hatchType, m_hatchPet, m_hatchLevelUp);
		if (m_hatchPet != -1)
		{
			netManager.Instance.onSaveData = onSaveData;
			SaveLoad.instance.Save_Data();
		}
	}

	void onSaveData(byte[] buff)
	{
		netManager.Instance.Disconnect();
	}

	void Hatch_Close()
	{
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
	}
}

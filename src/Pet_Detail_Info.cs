/*
 * Show records the pet index, slides the panel in, and registers Close with androidMng for the
 * cancel action. It then fills the sprites and labels from the pet's saved level and DataManager.
 * LevelUp spends the gold and raises the level locally first, then reports the purchase to the
 * server. That reply triggers Save_Data, and the save's reply hides the loading icon and
 * disconnects.
 */
using UnityEngine;

/// <summary>
/// One pet's detail: its grade, skill and stat at this level and the next, and the level-up, paid
/// in gold.
/// </summary>
public class Pet_Detail_Info : MonoBehaviour
{
	private const int PET_MAXLEVEL = 10;

	// 레벨업 가격 (골드) : 레벨 x 2000
	private int m_priceLevelUp = 2000;

	public UISprite _petsprite;
	public UISprite _gradesprite;
	public UISprite _skillicon;
	public UILabel _leveltext;
	public UILabel _statvalue1text;
	public UILabel _statvalue2text;
	public UILabel _levelupprice;
	public GameObject _levelupButton;
	public GameObject _levelupDone;

	int Pet_index = -1;

	public void Show(int _index)
	{
		Pet_index = _index;
		Util.Move_Panel(gameObject, true);
		androidMng.Instance.Insert_ProcCancel(gameObject, "Close");
		SetInfo();
	}

	void SetInfo()
	{
		int level = SaveLoad.instance.pet_level[Pet_index];

		_petsprite.spriteName = "pet_" + (Pet_index + 1);
		_petsprite.MakePixelPerfect();
		_gradesprite.spriteName = "grade_sm_" + DataManager.instance.Get_Pet_grade(Pet_index);
		_gradesprite.MakePixelPerfect();
		_skillicon.spriteName = DataManager.instance.Get_petSkillicon(Pet_index);
		_skillicon.MakePixelPerfect();

		_leveltext.text = level.ToString();
		_statvalue1text.text = DataManager.instance.Get_PetStat(Pet_index, level).ToString();
		_statvalue2text.text = DataManager.instance.Get_PetStat(Pet_index, level + 1).ToString();
		// The price is m_priceLevelUp times the current level, so level 3 shows 6,000, grouped by
		// the current culture.
		_levelupprice.text = (m_priceLevelUp * level).ToString("#,#");

		_levelupButton.SetActive(level < PET_MAXLEVEL);
		_levelupDone.SetActive(level >= PET_MAXLEVEL);
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Close();
	}

	void Close()
	{
		Util.Move_Panel(gameObject, false);
		androidMng.Instance.Delete_ProcCancel(gameObject);
	}

	void LevelUp()
	{
		int level = SaveLoad.instance.pet_level[Pet_index];
		// At PET_MAXLEVEL the button is hidden, and this guard also stops any other caller.
		if (level >= PET_MAXLEVEL) return;

		if (!SaveLoad.instance.Use_Gold(m_priceLevelUp * level))
		{
			// Use_Gold returned false, so no gold was taken and the level is unchanged.
			GameObject.FindGameObjectWithTag("POPUP_INFO").SendMessage("Show_Popup", POPUP_TYPE.EMPTY_GOLD);
			return;
		}

		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_LEVELUP);
		SaveLoad.instance.pet_level[Pet_index] = level + 1;
		SetInfo();
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");

		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), true);
		netManager.Instance.onBuyItem = onBuyItem;
		// The item code is 9000 + pet index × 100 + the level before the raise, so pet index 2 at
		// level 3 sends 9203.
		netManager.Instance.Send_BuyItem(9000 + Pet_index * 100 + level);
	}

	void onBuyItem(byte[] buff)
	{
		// Cleared so that later BuyItem replies no longer reach this panel; onSaveData is set
		// before Save_Data so the save's reply finds it.
		netManager.Instance.onBuyItem = null;
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data();
	}

	void onSaveData(byte[] buff)
	{
		Util.Move_Panel(GameObject.FindGameObjectWithTag("LOADING_ICON"), false);
		netManager.Instance.Disconnect();
	}
}

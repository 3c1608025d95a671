/*
 * Exercises the pet panel opened from the main menu: listing, hatching an R-grade pet for rubies,
 * selecting it and levelling it up for gold, plus the refusals when funds are short. TapRow
 * reaches a row's inner panel object by its name pet_N and sends it a message directly. Both tests
 * expect the starting save to own exactly one pet, at index 0.
 */
using UnityEngine;
using Xunit;
using static Panels;

public class PetTests : SceneTest
{
	/// <summary>
	/// Row names count from 1, so pet index 0 is the object pet_1.
	/// </summary>
	static void TapRow(int pet, string message) { GameObject.Find("pet_" + (pet + 1)).transform.Find("panel").SendMessage(message, (object)null); }

	[Fact]
	public void ThePetPanelListsHatchesSelectsAndLevelsUpPets()
	{
		PetPanel();
		MainMenu();
		Tap("002_Main_Panel(Clone)", "PetButtonClick");
		RunUntil(() => GameObject.Find("pet_1") != null);
		Assert.Single(GameObject.Find("list").GetComponentsInChildren<pet_list_info>());

		Tap("014_Pet_Panel(Clone)", "Set_Hatch_R");
		Saved();
		// The hatch is random: the loop looks for a newly owned pet among indices 1 to 20; if none
		// is found, the hatch fell on pet 0, which was already owned and so rises to level 2
		// instead.
		int hatched = -1;
		for (int p = 1; p < 21; p++) if (SaveLoad.instance.pet_shop[p] == 1) hatched = p;
		bool levelUp = hatched == -1;
		if (levelUp) hatched = 0;
		Assert.Equal("r", DataManager.instance.Get_Pet_grade(hatched));
		Assert.Equal(levelUp ? 2 : 1, SaveLoad.instance.pet_level[hatched]);
		// Hatching costs 10 of the 12 starting rubies.
		Assert.Equal(12 - 10, user.Ruby);
		Assert.Equal(0f, GameObject.Find("hatch_result").transform.localPosition.x);
		// The new badge shows only for a freshly owned pet, not for a level-up.
		Assert.Equal(!levelUp, GameObject.Find("04_text_new").GetComponent<tk2dSprite>().renderer.enabled);
		Tap("hatch_result", "CloseButtonClick");
		RunUntil(() => GameObject.Find("pet_" + (hatched + 1)) != null);

		TapRow(hatched, "SelectbtnClick");
		Saved();
		Assert.Equal(hatched, SaveLoad.instance.selectpet);
		Assert.Equal(hatched, BaseGame.GetSelect_pet());
		Assert.True(GameObject.Find("pet_" + (hatched + 1)).transform.Find("panel").GetComponent<pet_list_info>().btn_Used.activeSelf);

		int level = SaveLoad.instance.pet_level[hatched];
		TapRow(hatched, "levelbtnClick");
		Tap("40_pet_levelup", "LevelUp");
		Saved();
		Assert.Equal(level + 1, SaveLoad.instance.pet_level[hatched]);
		Assert.Equal(DataManager.instance.Get_PetStat(hatched, level + 1).ToString(), GameObject.Find("40_pet_levelup").GetComponent<Pet_Detail_Info>()._statvalue1text.text);
		// Levelling up costs 2000 gold per current level, so from level 1 the 10000 starting coins
		// drop to 8000, and from level 2 to 6000.
		Assert.Equal(10000 - 2000 * level, user.Coin);
		Assert.Equal(user.Coin, SaveLoad.instance.Load_Gold());
		NoErrors();
	}

	[Fact]
	public void WithTooFewRubiesOrGoldNothingChangesAndTheEmptyPopupShows()
	{
		PetPanel();
		MainMenu();
		Tap("002_Main_Panel(Clone)", "PetButtonClick");
		RunUntil(() => GameObject.Find("pet_1") != null);
		// Nine rubies is one short of the hatch price, so the ruby popup shows and the owned-pet
		// count stays at one.
		SaveLoad.instance.Save_Ruby(9);
		Tap("014_Pet_Panel(Clone)", "Set_Hatch_R");
		EngineLoop.Run(2);
		Assert.True(GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>()._ruby.activeSelf);
		Assert.Equal(1, SaveLoad.instance.GetCountPet());
		Assert.Equal(9, SaveLoad.instance.Load_Ruby());

		// 1999 gold is one below the level-1 upgrade cost, so the coin popup shows and pet 0 stays
		// at level 1.
		SaveLoad.instance.Save_Gold(1999);
		Tap("pet_item1", "click");
		Tap("40_pet_levelup", "LevelUp");
		EngineLoop.Run(2);
		Assert.True(GameObject.FindGameObjectWithTag("POPUP_INFO").GetComponent<menu_popup>()._coin.activeSelf);
		Assert.Equal(1, SaveLoad.instance.pet_level[0]);
		Assert.Equal(1999, SaveLoad.instance.Load_Gold());
		NoErrors();
	}
}

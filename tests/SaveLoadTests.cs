/*
 * Checks SaveLoad in two ways: a full round trip through the test server, and the spending and
 * treasure rules on local state alone. The round trip writes many fields, saves, resets with Init
 * and loads back under a culture with another calendar, so a stored date must come back the same
 * under any culture.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveLoadTests : SceneTest
{
	[Fact]
	public void WhatSaveDataSendsComesBackThroughLoadData()
	{
		GameServer.User user = SignIn();
		SaveLoad save = SaveLoad.instance;
		save.Save_Ruby(123);
		save.Save_Gold(4567);
		save.Set_Level(12);
		save.chr_buy[5] = 1;
		save.chr_level[5] = 4;
		save.pet_shop[7] = 1;
		save.pet_level[7] = 3;
		save.shopitem_buy[2] = 2;
		save.menuitem_select[1] = 3;
		save.timepaddelTime = new DateTime(2026, 12, 1, 10, 0, 0);
		// A device whose culture has another calendar.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
		// The culture is restored in finally even if a request throws, so later tests keep the
		// previous culture.
		try
		{
			Request(() => save.Save_Data(), h => netManager.Instance.onSaveData = h);
			Assert.NotNull(user.Save);

			// Init clears the local state, so every value asserted below must come from the loaded
			// data.
			save.Init();
			Request(() => netManager.Instance.Send_LoadData(), h => netManager.Instance.onLoadData = h);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.Equal(123, save.Load_Ruby());
		Assert.Equal(4567, save.Load_Gold());
		Assert.Equal(12, save.Get_Level());
		Assert.Equal(1, save.chr_buy[5]);
		Assert.Equal(4, save.chr_level[5]);
		// The hit points are checked against Get_CharHP(5, 3) for a character saved at level 4.
		Assert.Equal(DataManager.instance.Get_CharHP(5, 3), save.chr_hp[5]);
		Assert.Equal(3, save.pet_level[7]);
		Assert.Equal(1, save.pet_shop[7]);
		Assert.Equal(2, save.shopitem_buy[2]);
		Assert.Equal(3, save.menuitem_select[1]);
		Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), save.timepaddelTime);
	}

	[Fact]
	public void SpendingRefusesWhatIsNotThereAndTreasureCarriesOverAHundred()
	{
		SaveLoad save = SaveLoad.instance;
		save.Init();
		save.Save_Ruby(5);
		// A failed spend leaves the balance unchanged; spending exactly the balance succeeds, and
		// after Init there is no gold to spend.
		Assert.False(save.Use_Ruby(6));
		Assert.Equal(5, save.Load_Ruby());
		Assert.True(save.Use_Ruby(5));
		Assert.False(save.Use_Gold(1));

		save.treasure_point = 90;
		// Every 100 treasure points become one count and the rest is kept: 90 + 130 = 220 gives 2
		// and 20.
		save.Plus_Treasure(130);
		Assert.Equal(2, save.treasure_count);
		Assert.Equal(20, save.treasure_point);

		save.Set_Paddle(1, true);
		// After Set_Paddle(1, true), one use clears paddlebuy and leaves 5 paddles.
		Assert.True(save.Use_Paddle(1));
		Assert.Equal(0, save.paddlebuy);
		Assert.Equal(5, save.paddle);
	}
}

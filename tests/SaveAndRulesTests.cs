/*
 * Checks PlayerData's save round trip through PlayerPrefs, GameData's formulas at the inputs where
 * their results change, and the pool index kept by Now_Data.Make_OBJ. The round-trip tests change
 * values after saving and then load, so every value that comes back proves it was stored.
 */
using UnityEngine;
using Xunit;

// PlayerData's save through PlayerPrefs, GameData's formulas at their branch points, the object pools.
public class SaveAndRulesTests : GameTest
{
	[Fact]
	public void Save_and_Load_keep_the_progress()
	{
		// FirstPlay = 1 makes Load read the save rather than reset, which happens while FirstPlay
		// is 0.
		PlayerData.FirstPlay = 1;
		PlayerData.Now_Gold = 1234;
		PlayerData.Now_Crystal = 90;
		PlayerData.character_Data[0].Power_Lv = 7;
		PlayerData.Skill_LV[1, 4] = 3;
		PlayerData.Selected_Skill[2] = 4;
		PlayerData.Item_Buy_count[5] = 2;
		PlayerData.Endding = 1;
		PlayerData.Save();
		PlayerData.Now_Gold = PlayerData.Now_Crystal = 0; PlayerData.character_Data[0].Power_Lv = 1; PlayerData.Skill_LV[1, 4] = 0; PlayerData.Endding = 0;
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;	// read back from the file, as a new run would

		PlayerData.Load();

		Assert.Equal(1234, PlayerData.Now_Gold);
		Assert.Equal(7, PlayerData.character_Data[0].Power_Lv);
		Assert.Equal(3, PlayerData.Skill_LV[1, 4]);
		Assert.Equal(4, PlayerData.Selected_Skill[2]);
		Assert.Equal(2, PlayerData.Item_Buy_count[5]);
		Assert.Equal(1, PlayerData.Endding);
		Assert.Equal(90, PlayerData.Now_Crystal);
	}

	[Fact]
	public void Save_Fight_keeps_the_run_figures_but_not_the_levels()
	{
		PlayerData.FirstPlay = 1;
		PlayerData.Save();
		// Best stage, kills, boss and event flags come back through Save_Fight. HP_Lv, set after
		// the full Save, comes back as 1.
		PlayerData.Best_Stage = 42; PlayerData.All_Kill = 9; PlayerData.Boss_Clear[3] = 1; PlayerData.Event_Fin[2] = 1;
		PlayerData.character_Data[1].HP_Lv = 5;
		PlayerData.Save_Fight();

		PlayerData.Load();

		Assert.Equal(42, PlayerData.Best_Stage);
		Assert.Equal(9, PlayerData.All_Kill);
		Assert.Equal(1, PlayerData.Boss_Clear[3]);
		Assert.Equal(1, PlayerData.Event_Fin[2]);
		Assert.Equal(1, PlayerData.character_Data[1].HP_Lv);
	}

	[Fact]
	public void Load_on_a_first_play_resets_to_the_paid_or_free_edition()
	{
		// FirstPlay is 0, so Load resets to 2500 gold, no crystals, the Paid name, 1F, no items,
		// and slots 0, 3 and two empty (999). With InApp_count 0, Reset gives the free edition
		// instead.
		PlayerData.Now_Gold = 99; PlayerData.Best_Stage = 50; PlayerData.Item_Having[2] = 1;
		PlayerData.Load();
		Assert.Equal(2500, PlayerData.Now_Gold);
		Assert.Equal(0, PlayerData.Now_Crystal);
		Assert.Equal("Paid", PlayerData.G_Name);
		Assert.Equal(1, PlayerData.Best_Stage);
		Assert.Equal(0, PlayerData.Item_Having[2]);
		Assert.Equal(new[] { 0, 3, 999, 999 }, PlayerData.Selected_Skill);
		Assert.Equal(1, PlayerData.CurrentStage);

		PlayerData.InApp_count = 0;
		PlayerData.Reset();
		Assert.Equal(1500, PlayerData.Now_Gold);
		Assert.Equal(5, PlayerData.Now_Crystal);
		Assert.Equal("Free", PlayerData.G_Name);
		Assert.Equal(1, PlayerData.AD);
	}

	[Fact]
	public void Item_price_rises_with_each_buy_and_the_last_item_costs_crystals()
	{
		// Item 0 costs 100 at first and 250 after three buys. Item 9 costs 20 crystals after three
		// buys.
		Assert.Equal(100, GameData.Item_Price(0));
		PlayerData.Item_Buy_count[0] = 3;
		Assert.Equal(250, GameData.Item_Price(0));
		PlayerData.Item_Buy_count[9] = 3;
		Assert.Equal(20, GameData.Item_Price(9));
	}

	[Fact]
	public void Stage_formulas_cap_the_time_and_grow_the_target()
	{
		// The time limit is 100 at 1F and 150 at 999F. 3F needs 30 MP and pays 2 bonus gold.
		Assert.Equal(100f, GameData.Stage_Limit_time(1));
		Assert.Equal(150f, GameData.Stage_Limit_time(999));
		Assert.Equal(30f, GameData.Stage_need_MP(3));
		Assert.Equal(2, GameData.Stage_BonusGold(3));
		Assert.InRange(GameData.Change_SlimeNumber(5), 34, 37);
	}

	[Fact]
	public void Make_OBJ_wraps_around_its_pool()
	{
		GameObject[] pool = { new GameObject("a"), new GameObject("b") };
		int next = 1;
		// From 1 in a pool of two, entry 1 is placed at (1, 2, 0) and next wraps to 0. From 5,
		// past the end, the call leaves next at 1.
		Now_Data.Make_OBJ(pool, ref next, new Vector3(1, 2, 0));
		Assert.Equal(0, next);
		Assert.Equal(new Vector3(1, 2, 0), pool[1].transform.position);
		next = 5;
		Now_Data.Make_OBJ(pool, ref next, Vector3.zero);
		Assert.Equal(1, next);
	}
}

/*
 * Drives the Lobby scene through Lobby_Manager messages, button clicks and Escape presses, then
 * reads labels, popups, PlayerData and PlayerPrefs. Open writes a save with a chosen play count
 * and G_Name before loading, and those values, with the review and like flags, decide which panel
 * greets the player. The upgrade, skill, item and recharge tests share one pattern: open a popup,
 * let it settle, buy, then check what was spent, what was raised, and the warning shown when gold
 * or crystals fall short. UI_Number names the panel in front, and the Escape tests check that
 * Escape closes that panel.
 */
using UnityEngine;
using Xunit;

// What the lobby offers, each started as its button or the player would, then the rules they rest on.
public class LobbyTests : GameTest
{
	/// <summary>
	/// Read only after Open, because the scene's Lobby_Manager exists only once the lobby is
	/// loaded.
	/// </summary>
	Lobby_Manager Lobby { get { return Lobby_Manager.me; } }

	/// <summary>
	/// The defaults, 0 plays and the name Paid, open no first-tip panel, as the first test checks.
	/// </summary>
	void Open(int playCount = 0, string name = "Paid")
	{
		Saved();
		PlayerData.All_Play_Count = playCount;
		PlayerData.G_Name = name;
		PlayerData.Save();
		Load("Lobby");
	}

	[Fact]
	public void Lobby_opens_with_the_save_and_its_music()
	{
		// Values set before Open go into its save. Gold shows with thousands separators, and
		// Floor_Label_100 shows the start of the best floor's hundred block, 201F for a best of
		// 215.
		PlayerData.Now_Gold = 4321; PlayerData.Now_Crystal = 90; PlayerData.Best_Stage = 215; PlayerData.character_Data[0].HP_Lv = 3;
		Open();
		Assert.Equal("4,321", Text("label_Now_Gold"));
		Assert.Equal("90", Text("label_Noe_Crystal"));
		Assert.Equal("215F", Text("Floor_Label"));
		Assert.Equal("201F", Text("Floor_Label_100"));
		Assert.Equal("LV.3", Text("label_Hp_LV_0"));
		Assert.Equal("bgm_Lobby", SoundManager.me.BGM.clip.name);
		Assert.True(SoundManager.me.BGM.isPlaying);
		Assert.False(Shown("panel_Firt_tip_A"));
	}

	/// <summary>
	/// The play count picks the panel: 1 opens the first tip and 6 the review request. 12 opens the
	/// like request once Review is 1, and 51 opens the event once Facebook_Like is also 1.
	/// </summary>
	[Theory]
	[InlineData(1, "Paid", "panel_Firt_tip_A")]
	[InlineData(6, "", "panel_Review")]
	[InlineData(12, "", "panel_Facebook")]
	[InlineData(51, "", "panel_Event_A")]
	public void A_panel_opens_by_play_count(int plays, string name, string panel)
	{
		if (panel == "panel_Facebook" || panel == "panel_Event_A") PlayerData.Review = 1;
		if (panel == "panel_Event_A") PlayerData.Facebook_Like = 1;
		Open(plays, name);
		Assert.True(Shown(panel));
	}

	[Fact]
	public void An_upgrade_spends_gold_after_the_popup_settles()
	{
		Open();
		Send("Lobby_Manager", "Player_Change_A");
		// The first Power_Upgrade_pop opens the popup with price 120 at level 1. Only after the
		// 0.6 second settle does the same message buy the level.
		Send("Lobby_Manager", "Power_Upgrade_pop");
		Assert.True(Shown("Power_Upgrade_pop_0"));
		Assert.Equal("120", Lobby.popup_PowerUpgrade[0].price_Text.text);
		Send("Lobby_Manager", "Power_Upgrade_pop");	// still settling: nothing is bought
		Assert.Equal(1, PlayerData.character_Data[0].Power_Lv);
		Run(0.6f);
		Send("Lobby_Manager", "Power_Upgrade_pop");
		Assert.Equal(2, PlayerData.character_Data[0].Power_Lv);
		Assert.Equal(2500 - 120, PlayerData.Now_Gold);
		Assert.Equal("LV.2", Text("label_Power_LV_0"));
		Assert.Equal("2,380", Text("label_Now_Gold"));
		// The slider shows the level out of 99, so level 2 gives 2 / 99, compared to four decimal
		// places.
		Assert.Equal(2f / 99, Lobby.Power_Lv_Slider[0].sliderValue, 4);
		// The new level is written to PlayerPrefs right away.
		Assert.Equal(2, PlayerPrefs.GetInt("CH_Power_Lv_0"));
	}

	[Fact]
	public void Too_little_gold_warns_and_max_level_stops()
	{
		Open();
		// With 10 gold the HP upgrade fails. popup_NO_Gold opens with UI_Number 13, warning is the
		// last sound effect played, and HP_Lv stays 1.
		PlayerData.Now_Gold = 10;
		Send("Lobby_Manager", "HP_Upgrade_pop");
		Run(0.6f);
		Send("Lobby_Manager", "HP_Upgrade_pop");
		Assert.True(Shown("popup_NO_Gold"));
		Assert.Equal(13, Lobby.UI_Number);
		Assert.Equal(1, PlayerData.character_Data[1].HP_Lv);
		Assert.Equal("warning", SoundManager.me.SE.Played[SoundManager.me.SE.Played.Count - 1]);

		PlayerData.Now_Gold = 1000000;
		// At level 99 an upgrade does nothing even with ample gold, and the popup shows max_Word
		// in place of the price.
		PlayerData.character_Data[1].Critic_Lv = 99;
		Send("Lobby_Manager", "Critic_Upgrade_pop");
		Run(0.6f);
		Send("Lobby_Manager", "Critic_Upgrade_pop");
		Assert.Equal(99, PlayerData.character_Data[1].Critic_Lv);
		Assert.True(Shown("max_Word"));
		Assert.False(Lobby.popup_CriticUpgrade[1].price_Text.gameObject.activeInHierarchy);
	}

	/// <summary>
	/// The cases cover both characters, all three stats, and levels 1, 98 and 99. Below 99 the
	/// popup shows the GameData price in N0 format and a now &gt;&gt; next value; at 99 it shows
	/// neither.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(0, 1, 98)]
	[InlineData(1, 0, 98)]
	[InlineData(1, 2, 1)]
	[InlineData(0, 2, 99)]
	[InlineData(1, 1, 99)]
	public void Upgrade_popup_shows_price_and_now_next_by_level(int character, int stat, int level)
	{
		Open();
		// All three levels are set together, so whichever stat popup opens reads the case's level.
		PlayerData.character_Data[character].Power_Lv = PlayerData.character_Data[character].HP_Lv = PlayerData.character_Data[character].Critic_Lv = level;
		Send("Lobby_Manager", character == 0 ? "Player_Change_A" : "Player_Change_B");
		Send("Lobby_Manager", new[] { "Power_Upgrade_pop", "HP_Upgrade_pop", "Critic_Upgrade_pop" }[stat]);
		Popup_Status p = new[] { Lobby.popup_PowerUpgrade, Lobby.popup_HpUpgrade, Lobby.popup_CriticUpgrade }[stat][character];
		int price = character == 0
			? new[] { GameData.Swordman_Power_Price(level), GameData.Swordman_HP_Price(level), GameData.Swordman_Critic_Price(level) }[stat]
			: new[] { GameData.Wizard_Power_Price(level), GameData.Wizard_HP_Price(level), GameData.Wizard_Critic_Price(level) }[stat];
		Assert.Equal("LV." + level, p.skill_LV.text);
		Assert.Equal(level < 99, p.price_Text.gameObject.activeInHierarchy);
		Assert.Equal(level < 99, p.word.activeSelf);
		if (level < 99)
		{
			Assert.Equal(price.ToString("N0"), p.price_Text.text);
			Assert.Contains(">>", p.value_Text.text);
		}
		else Assert.DoesNotContain(">>", p.value_Text.text);
	}

	[Fact]
	public void Skill_unlock_and_upgrade()
	{
		// Unlocking skill 1 costs 10 of the 30 crystals and sets its level to 1, with sprite
		// Skill_001 in the new-skill popup. The next upgrade is paid in gold at Skill_Price(1, 1).
		PlayerData.Now_Crystal = 30;
		Open();
		Send("Lobby_Manager", "Skill_Popup_Open", "1");
		Run(0.6f);
		Assert.True(Shown("Popup_Skill_1"));
		Assert.Equal("10", Lobby.Skill_Popup[1].Skill_UnlockPrice.text);
		Assert.True(Lobby.Skill_Popup[1].Lock_Condition.activeSelf);
		Send("Popup_Skill_1", "SkillUnlock");
		Assert.Equal(1, PlayerData.Skill_LV[1, 1]);
		Assert.Equal(20, PlayerData.Now_Crystal);
		Assert.True(Shown("popup_NewSkill"));
		Assert.Equal("Skill_001", Lobby.popup_NewSkill.skill_Image.spriteName);
		Assert.Equal("LV.1", Lobby.skill_button[1].Skill_Lv.text);
		Send("Lobby_Manager", "Close_New_Skill");
		Run(0.2f);
		Send("Popup_Skill_1", "SkillUpgrade");
		Assert.Equal(2, PlayerData.Skill_LV[1, 1]);
		Assert.Equal(2500 - GameData.Skill_Price(1, 1), PlayerData.Now_Gold);
		Assert.Equal("LV.2", Lobby.Skill_Popup[1].Skill_Lv.text);
	}

	[Fact]
	public void Skill_rules_crystals_gold_next_skill_and_max()
	{
		PlayerData.Now_Crystal = 5;	// saved: the lobby loads them
		Open();
		Send("Lobby_Manager", "Skill_Popup_Open", "2");
		Run(0.6f);
		// With 5 crystals, skill 2 stays at level 0 and popup_NO_Crystal opens.
		Send("Popup_Skill_2", "SkillUnlock");
		Assert.Equal(0, PlayerData.Skill_LV[1, 2]);
		Assert.True(Shown("popup_NO_Crystal"));

		PlayerData.Now_Gold = 0;
		Send("Lobby_Manager", "Skill_Popup_Open", "0");
		Run(0.6f);
		Send("Popup_Skill_0", "SkillUpgrade");
		Assert.Equal(1, PlayerData.Skill_LV[1, 0]);
		Assert.True(Shown("popup_NO_Gold"));

		PlayerData.Now_Gold = 100000000;
		// Upgrading skill 0 to SkillUP_LV[1, 0] also unlocks skill 1 and shows its new-skill
		// popup.
		PlayerData.Skill_LV[1, 0] = GameData.SkillUP_LV[1, 0] - 1;
		Run(0.2f);
		Send("Popup_Skill_0", "SkillUpgrade");
		Assert.Equal(1, PlayerData.Skill_LV[1, 1]);
		Assert.Equal("Skill_001", Lobby.popup_NewSkill.skill_Image.spriteName);

		// At level 50 an upgrade leaves the skill at 50, and the price label reads LV.MAX.
		PlayerData.Skill_LV[1, 3] = 50;
		Run(0.2f);
		Send("Lobby_Manager", "Skill_Popup_Open", "3");
		Run(0.6f);
		Send("Popup_Skill_3", "SkillUpgrade");
		Assert.Equal(50, PlayerData.Skill_LV[1, 3]);
		Assert.Equal("LV.MAX", Lobby.Skill_Popup[3].Skill_Price.text);
	}

	[Fact]
	public void A_slot_is_emptied_and_escape_puts_the_skill_back()
	{
		Open();
		// Ready_To_Go slides Ready_UI to the origin within 1.1 seconds, and Back_To_Ready moves it
		// back out to x = 1000.
		Send("Lobby_Manager", "Ready_To_Go");
		Run(1.1f);
		Assert.Equal(new Vector3(0, 0, 0), Lobby.Ready_UI.transform.localPosition);
		Assert.Equal("MP-" + GameData.Skill_Mpcost(3, 1).ToString("N0"), Lobby.skill_select_button[1].need_mp_text.text);
		// Clicking a filled slot empties it by writing 999 and opens the select popup with
		// UI_Number 14. Escape puts skill 3 back. Slot 2 is 999 in a fresh save, so it reads
		// Empty.
		Send("Skill_Select_Button_1", "OnClick");
		Assert.Equal(999, PlayerData.Selected_Skill[1]);
		Assert.True(Shown("Skill_select_Popup"));
		Assert.Equal(14, Lobby.UI_Number);
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.Equal(3, PlayerData.Selected_Skill[1]);
		Assert.False(Shown("Skill_select_Popup"));
		Assert.Equal("LV.1", Lobby.skill_select_button[1].skill_lv_text.text);
		Assert.Equal("Empty", Lobby.skill_select_button[2].need_mp_text.text);
		Send("Lobby_Manager", "Back_To_Ready");
		Run(1.1f);
		Assert.Equal(new Vector3(1000, 0, 0), Lobby.Ready_UI.transform.localPosition);
	}

	[Fact]
	public void Items_are_bought_with_gold_or_crystals()
	{
		PlayerData.Now_Crystal = 25;
		Open();
		// Item 2 costs 100 of the 2500 gold, and its popup then shows Buy_Fin instead of the buy
		// button. Item 9 takes 20 of 25 crystals. With 50 gold, item 4 is refused.
		Send("Item_Button_2", "OnClick");
		Assert.True(Shown("Item_Popup_2"));
		Run(0.6f);
		Send("Item_Buy_2", "OnClick");
		Assert.Equal(1, PlayerData.Item_Having[2]);
		Assert.Equal(2400, PlayerData.Now_Gold);
		Assert.True(Lobby.item_Popup[2].Buy_Fin.activeInHierarchy);
		Assert.False(Lobby.item_Popup[2].item_Button.gameObject.activeSelf);
		Assert.Equal("1", Lobby.item_Button[2].Count.text);

		Send("Item_Button_9", "OnClick");
		Run(0.6f);
		Send("Item_Buy_9", "OnClick");
		Assert.Equal(5, PlayerData.Now_Crystal);

		PlayerData.Now_Gold = 50;
		Send("Item_Button_4", "OnClick");
		Run(0.6f);
		Send("Item_Buy_4", "OnClick");
		Assert.Equal(0, PlayerData.Item_Having[4]);
		Assert.True(Shown("popup_NO_Gold"));
	}

	[Fact]
	public void Gold_is_bought_with_crystals()
	{
		PlayerData.Now_Crystal = 23;
		Open();
		// The first offer trades 20 crystals for 20,000 gold after the popup_RealBuy step. The 3
		// crystals left are too few for the second offer.
		Send("Lobby_Manager", "Open_Gold_Recharge");
		Assert.Equal("20,000Gold", Obj("InApp_Gold_1").GetComponent<InApp_Button>().label_A.text);
		Send("InApp_Gold_1", "OnClick");
		Assert.True(Shown("popup_RealBuy"));
		Assert.Equal("20", Text("label_Crystal_Option"));
		Send("Lobby_Manager", "Real_Buy");
		Assert.Equal(22500, PlayerData.Now_Gold);
		Assert.Equal(3, PlayerData.Now_Crystal);
		Send("Lobby_Manager", "Open_Gold_Recharge");
		Send("InApp_Gold_2", "OnClick");
		Assert.True(Shown("popup_NO_Crystal"));
	}

	[Fact]
	public void Crystals_for_cash_answer_unpaid()
	{
		Open();
		Send("Lobby_Manager", "Open_Crystal_Recharge");
		InApp_Button offer = Obj("InApp_Cash_2").GetComponent<InApp_Button>();
		Assert.Equal("70Crystal", offer.label_A.text);
		Assert.Equal("US $9.99", offer.label_B.text);
		Send("InApp_Cash_2", "OnClick");
		Assert.True(Shown("panel_InternetBad"));
		Assert.Equal(0, PlayerData.Now_Crystal);
		Assert.Equal(1, PlayerData.InApp_count);
		Send("Lobby_Manager", "InAppFail_Close");
		Assert.False(Shown("panel_InternetBad"));
	}

	[Fact]
	public void Info_and_reset()
	{
		PlayerData.All_Kill = 77;
		Open();
		PlayerData.All_Kill = 77;
		Send("Lobby_Manager", "Info_Open");
		Assert.Equal("77", Text("all_Kill_count"));
		// Reset_Open sets UI_Number to 4. Real_Reset puts gold back at 2500, clears the kill count
		// and returns to the title scene.
		Send("Lobby_Manager", "Reset_Open");
		Assert.Equal(4, Lobby.UI_Number);
		Send("Lobby_Manager", "Reset_Close");
		Assert.False(Shown("panel_Real_Reset"));
		PlayerData.Now_Gold = 999;
		Send("Lobby_Manager", "Real_Reset");
		Assert.Equal(2500, PlayerData.Now_Gold);
		Assert.Equal(0, PlayerData.All_Kill);
		Run(1.6f);
		Assert.Equal("00_Dalnenia_Title", Engine.SceneName);
	}

	[Fact]
	public void Options_and_exit()
	{
		Open();
		Send("Lobby_Manager", "Option_Open");
		Assert.True(Shown("panel_option"));
		Send("Lobby_Manager", "Option_Close");
		Send("Lobby_Manager", "Exit_Open");
		Assert.True(Shown("Popup_Exit"));
		Send("Lobby_Manager", "Exit_Close");
		Assert.False(Shown("Popup_Exit"));
		// Exit saves what is in memory, so gold changed just before it is read back as 3333 from
		// PlayerPrefs.
		PlayerData.Now_Gold = 3333;
		Send("Lobby_Manager", "Exit");
		Assert.Contains("[notifications] ended", Log);
		Run(1.6f);
		Assert.Equal("Title", Engine.SceneName);
		Assert.Equal(3333, PlayerPrefs.GetInt("Now_Gold"));
	}

	/// <summary>
	/// Each case shows the panel, sets UI_Number and presses Escape. With 0, Escape opens
	/// Popup_Exit; every other number closes the panel it names.
	/// </summary>
	[Theory]
	[InlineData(0, "Popup_Exit", true)]
	[InlineData(1, "panel_Info", false)]
	[InlineData(3, "Popup_Exit", false)]
	[InlineData(5, "panel_option", false)]
	[InlineData(8, "popup_NO_Crystal", false)]
	[InlineData(9, "popup_NewSkill", false)]
	[InlineData(11, "popup_RealBuy", false)]
	[InlineData(12, "panel_InApp_Fin", false)]
	[InlineData(13, "popup_NO_Gold", false)]
	public void Escape_closes_what_UI_Number_names(int number, string panel, bool shownAfter)
	{
		Open();
		// Nothing is opened for 0, because Escape itself brings up the exit popup in that case.
		if (number != 0) Obj(panel).SetActive(true);
		Lobby.UI_Number = number;
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.Equal(shownAfter, Shown(panel));
	}

	[Fact]
	public void Escape_with_a_popup_open_closes_it()
	{
		Open();
		Send("Lobby_Manager", "Skill_Popup_Open", "0");
		Run(0.6f);
		// Escape over a settled skill popup closes it without opening the exit popup. Over
		// popup_NotYet on top of Info, Escape closes only the top popup, and the next Escape
		// closes Info.
		Input.PressKey(KeyCode.Escape);
		Run(0.6f);
		Assert.False(Shown("Popup_Skill_0"));
		Assert.False(Shown("Popup_Exit"));

		Send("Lobby_Manager", "Info_Open");
		Send("Lobby_Manager", "Slime_Library_Open");
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.False(Shown("popup_NotYet"));
		Assert.True(Shown("panel_Info"));
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.False(Shown("panel_Info"));
		Assert.False(Shown("Popup_Exit"));
	}

	[Fact]
	public void Rewards_and_tips()
	{
		// At 1 play with the name Paid, closing the tips reveals panel_PaidUser, worth 10
		// crystals. The two review links add 5 and then 10 crystals, and the share and event A
		// rewards add 10,000 gold each.
		Open(1, "Paid");
		Send("Lobby_Manager", "Tip_A_Open");
		Assert.True(Shown("Player_Panel"));
		Send("Lobby_Manager", "Tip_B_Open");
		Assert.True(Shown("Skill_Panel"));
		Send("Lobby_Manager", "Tip_C_Open");
		Assert.True(Shown("Item_Panel"));
		Send("Lobby_Manager", "Tip_Close");
		Assert.False(Shown("panel_Firt_tip_A"));
		Assert.True(Shown("panel_PaidUser"));
		Send("Lobby_Manager", "PaidUser_Get");
		Assert.Equal(10, PlayerData.Now_Crystal);

		Send("Lobby_Manager", "GoToReview");
		Run(1.1f);
		Assert.Contains("[url] " + PlayerData.Android_Link, Log);
		Assert.Equal(15, PlayerData.Now_Crystal);
		Send("Lobby_Manager", "GoToReview_Second");
		Run(1.1f);
		Assert.Equal(25, PlayerData.Now_Crystal);
		Send("Lobby_Manager", "GoToTwitter");
		Run(1.1f);
		Assert.Equal(12500, PlayerData.Now_Gold);
		Assert.Contains("[social] link to Twitter", Log);
		Send("Lobby_Manager", "GoToEvent_A");
		Run(1.1f);
		Assert.Equal(22500, PlayerData.Now_Gold);
		Send("Lobby_Manager", "GoToEvent_B");
		Assert.Equal(1, PlayerData.Event_B);
		// Cancel_Review sets Review_Count to 10, and Cancel_Facebook sets Facebook_Like to 1.
		Send("Lobby_Manager", "Cancel_Review");
		Assert.Equal(10, PlayerData.Review_Count);
		Send("Lobby_Manager", "Cancel_Facebook");
		Assert.Equal(1, PlayerData.Facebook_Like);
	}

	/// <summary>
	/// GotoPlay starts at 1F with Bonus_From1F set. The other two buttons start at the best floor's
	/// hundred block (101 for 140) or at the best floor itself, without the bonus.
	/// </summary>
	[Theory]
	[InlineData("GotoPlay", 40, 1, true)]
	[InlineData("GotoPlay_Recent_100F", 140, 101, false)]
	[InlineData("GotoPlay_RecentF", 140, 140, false)]
	public void A_run_starts_at_its_floor(string button, int best, int floor, bool bonus)
	{
		PlayerData.Best_Stage = best;
		Open();
		PlayerData.Best_Stage = best;
		Send("Lobby_Manager", button);
		Run(1.6f);
		Assert.Equal("Play_Loading", Engine.SceneName);
		Run(0.2f);
		Assert.Equal(floor + "F", Text("stage_Label"));
		Assert.Equal(bonus, Now_Data.me.Bonus_From1F);
	}

	[Fact]
	public void Rank_achievements_share_and_community()
	{
		Open();
		Send("Lobby_Manager", "Rank_Open");
		Send("Lobby_Manager", "Architecture_Open");
		Send("Lobby_Manager", "Share_to_Facebook");
		Send("Lobby_Manager", "FaceBook_Open");
		Run(0.6f);
		Assert.Contains("[game service] leaderboard shown", Log);
		Assert.Contains("[game service] achievements shown", Log);
		Assert.Contains("[social] screenshot to Facebook", Log);
		Assert.Contains("[url] https://social.example/studio-page", Log);
	}

	[Fact]
	public void Lobby_pickups_go_to_the_lobby()
	{
		Open();
		// Pickups arrive as trigger hits from either character. Two coins add 2 to label_Get_Gold,
		// the crystal adds 1 at once, and CrystalGet 3 brings the saved count to 4.
		// Get_Bonus_Money moves the 2 gold into Now_Gold and resets the label to 0.
		Send("Coin_0", "OnTriggerEnter2D", "Player");
		Send("Coin_1", "OnTriggerEnter2D", "Player_Magician");
		Send("Crystal_0", "OnTriggerEnter2D", "Player");
		Assert.Equal("2", Text("label_Get_Gold"));
		Assert.Equal(1, PlayerData.Now_Crystal);
		Send("Lobby_Manager", "CrystalGet", "3");
		Assert.Equal(4, PlayerPrefs.GetInt("Now_Crystal"));
		Assert.False(Shown("Coin_0"));
		Send("Lobby_Manager", "Get_Bonus_Money");
		Assert.Equal(2502, PlayerData.Now_Gold);
		Assert.Equal("0", Text("label_Get_Gold"));
	}
}

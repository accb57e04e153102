using System.Linq;
using UnityEngine;
using Xunit;

// Bosses, special bosses and story events, then the rules they rest on.
public class BossTests : GameTest
{
	/// <summary>
	/// Saving before the load is what makes MainPlay open on the given floor; e.g. Floor(20) opens
	/// on the floor-20 boss checked below, and each call loads the scene again, so one test can
	/// visit two floors.
	/// </summary>
	static void Floor(int stage)
	{
		Saved(stage);
		Load("MainPlay");
	}

	/// <summary>
	/// Single throws unless exactly one pooled boss is active, so a test fails at once if a floor
	/// woke no boss or woke two.
	/// </summary>
	static Enemy Boss { get { return Now_Data.me.Boss_Slimes.Single(b => b.gameObject.activeSelf); } }

	/// <summary>
	/// Presses next once a second while the panel stays shown, at most ten times, so a talk longer
	/// than ten steps would leave the panel open and the asserts after it would fail; the last 0.1
	/// s lets the close take effect.
	/// </summary>
	static void Through(string panel)
	{
		for (int i = 0; i < 10 && Shown(panel); i++) { Run(1); Send("button_next", "OnClick"); }
		Run(0.1f);
	}

	/// <summary>
	/// Floor 20 shows the warning in the Event state, then after 3.5 s boss 2 and its panel, whose
	/// status reads 600 HP and the table's DMG, with 1 crystal for a first clear. A 100000 hit
	/// records the kill and the clear, drops two gems and a crystal, and slows time to 0.33 for
	/// about 3.2 s before STAGE CLEAR and the move to 21F.
	/// </summary>
	[Fact]
	public void A_boss_floor_spawns_the_boss_and_its_death_clears_the_floor()
	{
		Floor(20);
		Assert.True(Shown("Warning_Panel"));
		Assert.Equal(GameState.Event, PlayManager.me.GS);
		Run(3.5f);
		Assert.Equal(2, Boss.Slime_Number);
		Assert.True(Shown("Boss_Panel"));
		Assert.Equal("STAGE-20 BOSS", Text("Boss_title"));
		Assert.Equal("Boss_Name_002", Text("Boss_Name"));
		Assert.Equal("HP : 600 / ATK : " + GameData.Boss_slime[2].DMG.ToString("N0"), Text("Boss_Status"));
		Assert.Equal("1", Text("Reward_Crystal"));
		Send("PlayManager", "Boss_Tip_Clear");
		Assert.False(Shown("Boss_Panel"));
		Run(2.6f);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		Enemy boss = Boss;
		boss.StartCoroutine("Hurt", 100000f);
		Assert.Equal(1, PlayerData.All_Boss_Kill);
		Assert.True(PlayerData.Boss_Clear[2] > 0);
		Assert.Equal(2, Now_Data.me.Gem_A.Concat(Now_Data.me.Gem_B).Concat(Now_Data.me.Gem_C).Count(g => g.activeSelf));
		Assert.Equal(1, Now_Data.me.Crystal.Count(g => g.activeSelf));
		Assert.Equal(0.33f, Time.timeScale, 3);
		Run(3.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("STAGE CLEAR!", Text("mp_Label"));
		Run(3.5f);
		Assert.Equal("21F", Text("stage_Label"));
	}

	/// <summary>
	/// Boss 3 sits on floor 30: an earlier clear (Boss_Clear[3] = 1) drops the crystal reward from
	/// 1 to 0 and sets Already_Cleared_Boss.
	/// </summary>
	[Theory]
	[InlineData(0, "1")]
	[InlineData(1, "0")]
	public void A_boss_cleared_before_gives_no_crystal(int cleared, string reward)
	{
		PlayerData.Boss_Clear[3] = cleared;
		PlayerData.Save();
		Floor(30);
		Run(3.5f);
		Assert.Equal(reward, Text("Reward_Crystal"));
		Assert.Equal(cleared == 1, PlayManager.me.Already_Cleared_Boss);
	}

	/// <summary>
	/// Owning item 8 turns on auto play, and within 8.5 s the boss panel closes without
	/// Boss_Tip_Clear; the last assert accepts either the start panel or play, whichever point the
	/// timing reached.
	/// </summary>
	[Fact]
	public void Auto_play_closes_the_boss_panel_by_itself()
	{
		PlayerData.Item_Having[8] = 1;
		PlayerData.Save();
		Floor(20);
		Run(8.5f);
		Assert.False(Shown("Boss_Panel"));
		Assert.True(Shown("panel_Start") || PlayManager.me.GS == GameState.Play);
	}

	/// <summary>
	/// Stages[40].End() keeps the floor from adding monsters, so the only ImsiBoss monsters are the
	/// four the boss splits into when it dies; Need_BossCount counts them, and the 0.33 slow-down
	/// waits until the fourth falls.
	/// </summary>
	[Fact]
	public void The_twin_boss_splits_into_four_that_must_all_fall()
	{
		Floor(40);
		Run(3.5f);
		Send("PlayManager", "Boss_Tip_Clear");
		Run(2.6f);
		PlayManager.me.Stages[40].End();
		Boss.StartCoroutine("Hurt", 1000000f);
		Enemy[] minions = Now_Data.me.Slimes.Where(s => s.ImsiBoss).ToArray();
		Assert.Equal(4, minions.Length);
		Assert.Equal(4, PlayManager.me.Need_BossCount);
		foreach (Enemy m in minions.Take(3)) m.StartCoroutine("Hurt", 1000000f);
		Assert.NotEqual(0.33f, Time.timeScale);
		minions[3].StartCoroutine("Hurt", 1000000f);
		Assert.Equal(0.33f, Time.timeScale, 3);
	}

	/// <summary>
	/// Special bosses 100, 101 and 102 on floors 111, 666 and 999 show the swordman's own attack
	/// and his max HP times 1, 2 and 3; e.g. a max HP of 500 reads 1,000 on floor 666. The panel is
	/// filled with Data_Update_Crazy and switched on by hand.
	/// </summary>
	[Theory]
	[InlineData(111, 100, 1)]
	[InlineData(666, 101, 2)]
	[InlineData(999, 102, 3)]
	public void Special_boss_panel_by_floor(int stage, int boss, int hpTimes)
	{
		Floor(stage);
		PlayManager.me.Boss_Panel.Data_Update_Crazy(boss);
		PlayManager.me.Boss_Panel.gameObject.SetActive(true);
		Assert.Equal("SPECIAL BOSS", PlayManager.me.Boss_Panel.Boss_title.text);
		Assert.Equal(string.Format("HP : {0:N0} / ATK : {1:N0}", Now_Data.me.Player_max_hp * hpTimes, Now_Data.me.Player_attack_DMG), PlayManager.me.Boss_Panel.Boss_Status.text);
		Assert.Equal("Boss_Name_" + boss, Text("Boss_Name"));
	}

	/// <summary>
	/// Floors 111 and 666 open event 16 or 20. The first next press brings out
	/// Crazy_Player_&lt;floor&gt;, hides the swordman and gives control to the wizard (PlayerNumber
	/// 1); after the talk the special boss panel shows and the crazy swordman closes on the wizard.
	/// His death opens the after-event, whose end restores the swordman and control 0 but leaves
	/// Event_Fin at 0.
	/// </summary>
	[Theory]
	[InlineData(111, 16)]
	[InlineData(666, 20)]
	public void The_crazy_swordman_fights_after_the_floor_event_and_returns(int stage, int number)
	{
		string crazy = "Crazy_Player_" + stage, before = "Popup_Event_" + number, after = "Popup_Event_After_" + number;
		Floor(stage);
		Assert.True(Shown(before));
		Run(1);
		Send("button_next", "OnClick");
		Assert.True(Shown(crazy));
		Assert.False(Player.me.gameObject.activeSelf);
		Assert.Equal(1, Joystick.me.PlayerNumber);
		Through(before);
		Assert.True(Shown(crazy));
		Run(1.1f);
		Assert.True(Shown("Boss_Panel"));
		Assert.Equal("SPECIAL BOSS", Text("Boss_title"));
		Send("PlayManager", "Boss_Tip_Clear");
		Run(2.6f);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		float apart = Dist(Obj(crazy).transform.position, Player_Magician.me.transform.position);
		Run(0.5f);
		Assert.True(Dist(Obj(crazy).transform.position, Player_Magician.me.transform.position) < apart);	// he goes for the wizard
		Obj(crazy).GetComponent<Enemy>().StartCoroutine("Hurt", 100000f);
		Run(3.5f);
		Assert.True(Shown(after));
		Through(after);
		Assert.True(Player.me.gameObject.activeSelf);
		Assert.False(Shown(crazy));
		Assert.Equal(0, Joystick.me.PlayerNumber);
		Assert.Equal(0, PlayerData.Event_Fin[number]);
		Run(3.5f);
		Assert.Equal((stage + 1) + "F", Text("stage_Label"));
	}

	/// <summary>
	/// Floor 2 runs event 1 under bgm_Event: the back button is hidden on the first two lines and
	/// shows from the third, pressing it goes back one line, and the step after Event_001_002
	/// closes the talk, records Event_Fin[1] in PlayerData and PlayerPrefs and shows the start
	/// panel.
	/// </summary>
	[Fact]
	public void A_story_event_talks_steps_and_ends_into_the_floor()
	{
		Floor(2);
		Assert.True(Shown("Popup_Event_1"));
		Assert.Equal("Swordman", Text("speaker_name"));
		Assert.Equal("Event_001_000", Text("wording"));
		Assert.False(Shown("button_before"));
		Assert.Equal("bgm_Event", SoundManager.me.BGM.clip.name);
		Run(1);
		Send("button_next", "OnClick");
		Assert.Equal("Wizard", Text("speaker_name"));
		Assert.Equal("Event_001_001", Text("wording"));
		Assert.True(Now_Data.me.Auto_Possible);	// the step's method, Auto_Setting
		Assert.False(Shown("button_before"));
		Send("button_next", "OnClick");
		Assert.Equal("Event_001_002", Text("wording"));
		Assert.True(Shown("button_before"));
		Send("button_before", "OnClick");
		Assert.Equal("Event_001_001", Text("wording"));
		Send("button_next", "OnClick");
		Send("button_next", "OnClick");
		Assert.False(Shown("Popup_Event_1"));
		Assert.False(Shown("Main_Window"));
		Assert.Equal(1, PlayerData.Event_Fin[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("Event_Fin_1"));
		Assert.True(Shown("panel_Start"));
	}

	/// <summary>
	/// Event 3 on floor 6 walks the swordman onto Event_Target_3 within a second and then stops
	/// waiting; event 4, after the floor-8 clear, pays 33333 gold on its first step.
	/// </summary>
	[Fact]
	public void Event_methods_move_cure_and_pay()
	{
		Floor(6);
		Run(1);
		Send("button_next", "OnClick");
		Assert.True(Shown("Event_Target_3"));
		Run(1);
		Assert.True(Dist(Player.me.transform.position, Obj("Event_Target_3").transform.position) < 0.01f);
		Assert.False(PlayManager.me.Event_Panel[3].GetComponent<Popup_Event>().Waiting);
		Floor(8);
		PlayManager.me.Clear();
		Assert.True(Shown("Popup_Event_After_4"));
		Run(1);
		Send("button_next", "OnClick");
		Assert.Equal(33333, Now_Data.me.get_Coin);
	}

	/// <summary>
	/// EventStage[3, 1] picks the talk of floor 6: 0 gives it before play, 1 before and after, 2
	/// after only, and a finished event (Event_Fin[3] = 1) with flag 0 gives neither. The table is
	/// static, so finally puts the value back for the tests that follow.
	/// </summary>
	[Theory]
	[InlineData(0, 0, true, false)]
	[InlineData(1, 0, true, true)]
	[InlineData(2, 0, false, true)]
	[InlineData(0, 1, false, false)]
	public void The_event_is_chosen_by_flag_and_finish(int flag, int done, bool before, bool after)
	{
		int old = GameData.EventStage[3, 1];
		GameData.EventStage[3, 1] = flag;
		try
		{
			PlayerData.Event_Fin[3] = done;
			PlayerData.Save();
			Floor(6);
			Assert.Equal(before, PlayManager.me.EventStage);
			Assert.Equal(after, PlayManager.me.EventStage_After);
			Assert.Equal(before, Obj("Popup_Event_3") != null && Shown("Popup_Event_3"));
		}
		finally { GameData.EventStage[3, 1] = old; }
	}

	/// <summary>
	/// Event_Remove marks only event 4 finished; the special events 16, 20 and 22 of floors 111,
	/// 666 and 999 stay at 0.
	/// </summary>
	[Theory]
	[InlineData(16, 111)]
	[InlineData(20, 666)]
	[InlineData(22, 999)]
	[InlineData(4, 8)]
	public void Only_the_special_events_are_never_marked_finished(int number, int stage)
	{
		Floor(stage);
		PlayManager.me.EventNumber = number;
		PlayManager.me.Event_Panel[number].GetComponent<Popup_Event>().Event_Remove();
		Assert.Equal(number == 4 ? 1 : 0, PlayerData.Event_Fin[number]);
	}
}

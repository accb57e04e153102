/*
 * Drives the MainPlay scene floor by floor and checks its rules. Each test writes a save, loads
 * the scene, advances it with Run, and reads labels, shown panels and the shared singletons
 * PlayManager.me, Now_Data.me and Player.me. Floor and Play fix the order the tests need: the save
 * must be written before MainPlay loads, and Play also waits out the opening countdown and asserts
 * Play before a test touches the floor. Theories feed stage numbers into spawning, map setting and
 * the floor's opening, and check the spawn point, background, slime maximum or opening that
 * results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A floor, then the rules: spawn patterns, map setting, the floor's opening, MP, clock, pause, result.
public class FloorTests : GameTest
{
	/// <summary>
	/// Writes a save at the given floor and loads MainPlay without running any time, so the floor
	/// is left in its opening state: Ready, event or boss.
	/// </summary>
	static void Floor(int stage)
	{
		Saved(stage);
		Load("MainPlay");
	}

	/// <summary>
	/// 2.6 seconds covers the countdown of an ordinary floor. The assertion stops a test early if
	/// the floor opened with an event or boss instead.
	/// </summary>
	static void Play(int stage)
	{
		Floor(stage);
		Run(2.6f);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
	}

	/// <summary>
	/// Slimes come from a pool, so a slime counts as alive only if its object is active and its
	/// state is not Die.
	/// </summary>
	static Enemy[] Live() { return Now_Data.me.Slimes.Where(s => s.gameObject.activeSelf && s.ES != EnemyState.Die).ToArray(); }

	[Fact]
	public void Floor_start_countdown_and_spawn()
	{
		// Item 0 is held in the save before loading, and the floor is then expected to start with
		// three healing potions, each potion image shown.
		PlayerData.Item_Having[0] = 1;
		PlayerData.Save();
		Floor(3);
		Assert.Equal("3F", Text("stage_Label"));
		Assert.Equal("100.00", Text("time_Label"));
		Assert.Equal("0/30", Text("mp_Label"));
		Assert.True(Shown("panel_Start"));
		Assert.Equal(GameState.Ready, PlayManager.me.GS);
		Assert.Equal(3, Now_Data.me.HealingPotion_count);
		Assert.True(PlayManager.me.Potion_image.All(p => p.activeSelf));
		// With the default controller side, the joystick sits at x = -140;
		// Controls_follow_the_saved_side checks the mirrored layout.
		Assert.Equal(new Vector3(-140, 200, 0), PlayManager.me.joystick.transform.localPosition);
		Run(2.6f);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		Run(3);
		// After three seconds of play there is at least one live slime and never more than the
		// floor's max_Slime.
		Assert.InRange(Live().Length, 1, PlayManager.me.Stages[3].max_Slime);
	}

	[Fact]
	public void Controls_follow_the_saved_side()
	{
		Saved(3);
		// Controller must be saved before MainPlay loads; 1 puts the joystick at x = 140 and the
		// skill button at x = -140.
		PlayerData.Controller = 1;
		PlayerData.Save();
		Load("MainPlay");
		Assert.Equal(new Vector3(140, 200, 0), PlayManager.me.joystick.transform.localPosition);
		Assert.Equal(new Vector3(-140, 200, 0), PlayManager.me.skill_button.transform.localPosition);
	}

	/// <summary>
	/// Each case gives a stage and the Monster_Regen index of the first slime. Monster_Lv is (stage
	/// - 1) / 100, so 3 gives 0, 150 gives 1, 650 gives 6 and 1000 gives 9, and the expected points
	/// are 2, 1, 0 and 0.
	/// </summary>
	[Theory]
	[InlineData(3, 2)]
	[InlineData(150, 1)]
	[InlineData(650, 0)]
	[InlineData(1000, 0)]
	public void Slimes_spawn_by_the_monster_level_pattern(int stage, int firstPoint)
	{
		Floor(3);
		Now_Data.me.stage_LV = stage;
		Now_Data.me.Monster_Lv = (stage - 1) / 100;
		// Stage 1's ground is placed under the case's index so that any stage number has a ground.
		// Setting every SlimeType to 0 keeps the slime type the same across cases.
		PlayManager.me.Stages[stage] = PlayManager.me.Stages[1];
		PlayManager.me.Stages[stage].SlimeType = new[] { 0, 0, 0, 0, 0, 0, 0 };
		// GS is forced to Play before Making_Start because the spawn is read right after that
		// call, with no time run.
		PlayManager.me.GS = GameState.Play;
		PlayManager.me.Stages[stage].Making_Start();
		Vector3 point = PlayManager.me.Stages[stage].Monster_Regen[firstPoint].position, slime = Now_Data.me.Slimes[0].transform.position;
		// Only x and y are compared, so the slime's z may differ from the spawn point's.
		Assert.Equal(new Vector2(point.x, point.y), new Vector2(slime.x, slime.y));
	}

	/// <summary>
	/// Stage 15 gives background 1 and 9 slimes, 100 gives background 9 and 18, and 999 gives
	/// background 9 and 30. LastStone is shown only at 999.
	/// </summary>
	[Theory]
	[InlineData(15, 1, 9)]
	[InlineData(100, 9, 18)]
	[InlineData(999, 9, 30)]
	public void Map_setting_picks_the_background_and_the_slime_maximum(int stage, int background, int max)
	{
		Floor(3);
		Ground g = PlayManager.me.Stages[2];
		g.stage_Lv = stage;
		g.Map_Setting();
		Assert.True(g.BG_Type[background].activeSelf);
		// Exactly one background is left active after Map_Setting.
		Assert.Equal(1, g.BG_Type.Count(b => b.activeSelf));
		Assert.Equal(max, g.max_Slime);
		Assert.Equal(stage == 999, g.LastStone.activeSelf);
	}

	/// <summary>
	/// 1F opens with its event only while Event_Fin[0] is 0, 20F opens as a boss floor, and 7F
	/// opens with the countdown. Every opening other than the countdown leaves GS at Event.
	/// </summary>
	[Theory]
	[InlineData(1, 0, "Event")]
	[InlineData(1, 1, "Countdown")]
	[InlineData(20, 0, "Boss")]
	[InlineData(7, 0, "Countdown")]
	public void A_floor_opens_with_its_event_boss_or_countdown(int stage, int eventDone, string opening)
	{
		PlayerData.Event_Fin[0] = eventDone;
		PlayerData.Save();
		Floor(stage);
		Assert.Equal(opening == "Event", Shown("Popup_Event_0"));
		Assert.Equal(opening == "Countdown", Shown("panel_Start"));
		Assert.Equal(opening == "Boss", PlayManager.me.BossStage);
		Assert.Equal(opening == "Countdown" ? GameState.Ready : GameState.Event, PlayManager.me.GS);
	}

	[Fact]
	public void Charging_fills_the_gauge_and_clears_the_floor()
	{
		Play(3);
		// With 10 MP per cure, three Charge messages are expected to reach the 30 MP that 3F needs
		// (Stage_need_MP(3)).
		Now_Data.me.Wizard_mp_Cure_Value = 10;
		Send("Controller", "Charge");
		Assert.True(Player_Magician.me.Charging);
		Send("Controller", "Charge");
		Send("Controller", "Charge");
		Run(1.8f);
		Assert.Equal("STAGE CLEAR!", Text("mp_Label"));
		Assert.True(Shown("panel_Clear"));
		// After the clear the floor moves to 4F, and 4 becomes the best stage both in memory and
		// in PlayerPrefs. It is reported as a score, and the run earns Stage_BonusGold(3).
		Run(3.5f);
		Assert.Equal("4F", Text("stage_Label"));
		Assert.Equal(4, PlayerData.Best_Stage);
		Assert.Equal(4, PlayerPrefs.GetInt("Best_Stage"));
		Assert.Contains("[game service] score 4", Log);
		Assert.Equal(GameData.Stage_BonusGold(3), Now_Data.me.get_Coin);
		Assert.Same(PlayManager.me.Stages[6], PlayManager.me.Stages[2]);	// the ground above went four floors on
		Assert.Equal(6, PlayManager.me.Stages[6].stage_Lv);
	}

	[Fact]
	public void The_gauge_clears_only_when_full_and_not_on_a_boss_floor()
	{
		Play(3);
		// The first pooled MP particle is used. Calling Exit directly adds Wizard_mp_Cure_Value to
		// mp, and at 20 the gauge is not yet full.
		GettingEffect orb = Now_Data.me.mp_Particle[0].GetComponent<GettingEffect>();
		Now_Data.me.mp = 20;
		orb.Exit();
		Assert.Equal(20 + Now_Data.me.Wizard_mp_Cure_Value, Now_Data.me.mp);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		PlayManager.me.BossStage = true;
		// On a boss floor, 29.9 plus a cure is capped at 30 and the floor stays in Play. Once
		// BossStage is cleared, one more Exit on the full gauge ends the floor.
		Now_Data.me.mp = 29.9f;
		orb.Exit();
		Assert.Equal(30, Now_Data.me.mp);
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		PlayManager.me.BossStage = false;
		orb.Exit();
		Assert.Equal(GameState.End, PlayManager.me.GS);
	}

	[Fact]
	public void The_clock_warns_then_the_time_is_over()
	{
		Play(3);
		Run(3);
		// PlayTime is cut to 5.5 so the clock runs out inside the test. One second later the
		// Need_Time warning shows while TimeOver is still false, and five more seconds pass the
		// limit.
		PlayManager.me.PlayTime = 5.5f;
		Run(1);
		Assert.True(Shown("Need_Time"));
		Assert.False(PlayManager.me.TimeOver);
		Run(5);
		// Time over changes the clock label to Danger, switches the music to bgm_Danger and sets
		// CrazyWorking on the ground. A second later, slimes numbered 34 to 37 (the range of
		// Change_SlimeNumber) are alive.
		Assert.Equal("Danger", Text("time_Label"));
		Assert.True(Shown("TimeOver_Panel"));
		Assert.Equal("bgm_Danger", SoundManager.me.BGM.clip.name);
		Assert.True(PlayManager.me.Stages[3].CrazyWorking);
		Run(1);
		Assert.Contains(Live(), s => s.Slime_Number >= 34 && s.Slime_Number <= 37);
	}

	[Fact]
	public void Escape_and_the_app_pausing_pause_the_floor()
	{
		Play(3);
		// Escape opens panel_Pause and sets timeScale to 0, so a second of Run leaves the clock
		// label as it was; a second Escape returns to Play.
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.True(Shown("panel_Pause"));
		Assert.Equal(0, Time.timeScale);
		string clock = Text("time_Label");
		Run(1);
		Assert.Equal(clock, Text("time_Label"));
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.False(Shown("panel_Pause"));
		Assert.Equal(GameState.Play, PlayManager.me.GS);
		// OnApplicationPause with "1" puts the floor in Pause. After UnPause, AutoPlay opens
		// AutoNeed_panel, and closing it restores timeScale 1.
		Send("PlayManager", "OnApplicationPause", "1");
		Assert.Equal(GameState.Pause, PlayManager.me.GS);
		Send("PlayManager", "UnPause");
		Send("PlayManager", "AutoPlay");
		Assert.True(Shown("AutoNeed_panel"));
		Send("PlayManager", "AutoNeed_Close");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Game_over_counts_the_result_and_pays()
	{
		Play(5);
		// The run is seeded with 200 gold and 4 kills on 5F. The result is expected to read 5F,
		// 200, 4 and a bonus of 14. Now_Gold goes from the save's 2500 to 2700, and to 2714 once
		// the bonus is taken.
		Now_Data.me.get_Coin = 200;
		Now_Data.me.total_Kill = 4;
		Player.me.Hurt(1000);
		Assert.Equal(GameState.End, PlayManager.me.GS);
		Assert.True(Shown("panel_GameOver"));
		// Eight seconds cover the result count-up. After it, GS is End_Possible and the result
		// buttons are sent.
		Run(8);
		Assert.Equal("5F", Text("label_Final_Stage"));
		Assert.Equal("200", Text("label_final_Gold"));
		Assert.Equal("4", Text("label_Hunting_Score"));
		Assert.Equal("14", Text("label_BonusGold"));
		Assert.True(Shown("Best_Stage") && Shown("Best_Kill") && Shown("Best_Gold"));
		Assert.Equal(5, PlayerData.Best_Stage);
		Assert.Equal(2700, PlayerData.Now_Gold);
		Assert.Equal(GameState.End_Possible, PlayManager.me.GS);
		Send("PlayManager", "Rank_Check");
		Run(0.6f);
		Assert.Contains("[game service] leaderboard shown", Log);
		Send("PlayManager", "Get_BonusCoin");
		Run(0.4f);
		Assert.Equal(2714, PlayerData.Now_Gold);
		Assert.Equal("0", Text("label_BonusGold"));
		Send("PlayManager", "GoToVill");
		Run(1.6f);
		Assert.Equal("Lobby", Engine.SceneName);
	}

	[Fact]
	public void Replay_starts_the_floor_again_and_the_wizard_dying_also_ends_the_run()
	{
		Play(5);
		// Killing the wizard also puts the swordsman's PlayerState at Death and ends the run.
		Player_Magician.me.Hurt(1000);
		Assert.Equal(PlayerState.Death, Player.me.PS);
		Run(8);
		// Replay reloads MainPlay, which opens in Ready again.
		Send("PlayManager", "Replay");
		Run(1.6f);
		Assert.Equal("MainPlay", Engine.SceneName);
		Assert.Equal(GameState.Ready, PlayManager.me.GS);
	}

	[Fact]
	public void The_1F_bonus_adds_a_tenth_of_the_gold()
	{
		// GoldBonus1F is saved with the 1F event already done, so the floor opens with the
		// countdown. The 100 gold earned shows as 110 at the result, along with Bonus_1F.
		Saved(1);
		PlayerData.Event_Fin[0] = 1;
		PlayerData.GoldBonus1F = true;
		PlayerData.Save();
		Load("MainPlay");
		Run(2.6f);
		Now_Data.me.get_Coin = 100;
		Player.me.Hurt(1000);
		Run(8);
		Assert.Equal("110", Text("label_final_Gold"));
		Assert.True(Shown("Bonus_1F"));
	}
}

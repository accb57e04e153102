/*
 * Follows the game from scene to scene: the loading scene, the title and ending demos, the title
 * buttons, the 999F clear, and progress that outlives a fresh read of the prefs file. Whether a
 * save was written picks the path, so Play_Loading leads to MainPlay or to the prologue, and
 * GoToLobby leads to the lobby or to MainPlay. The demo tests check that demo floors move on their
 * own, that nobody is hurt there, and that Stage_Up and Stage_Down stop at fixed floors.
 */
using UnityEngine;
using Xunit;

// Scene flow and saved progress, then the demo's bounds.
public class FlowTests : GameTest
{
	[Fact]
	public void Loading_adds_the_next_scene_and_goes_away()
	{
		// Within 0.2 seconds MainPlay is in place while the Loading object stays over it with its
		// images on. About three seconds later that object is gone and the saved 3F shows.
		Saved(3);
		Load("Play_Loading");
		Run(0.2f);
		Assert.Equal("MainPlay", Engine.SceneName);
		Assert.NotNull(Obj("Loading"));
		Assert.True(Obj("Loading").GetComponent<Loading>().Loading_Images.enabled);
		Run(3.1f);
		Assert.Null(Obj("Loading"));
		Assert.Equal("3F", Text("stage_Label"));
	}

	[Fact]
	public void A_first_play_loads_the_prologue()
	{
		// With no save written, Play_Loading goes to the prologue, with Proluoge and Demo both
		// set.
		Load("Play_Loading");
		Run(0.2f);
		Assert.Equal("Prolouge", Engine.SceneName);
		Assert.True(PlayManager.me.Proluoge && PlayManager.me.Demo);
	}

	[Fact]
	public void The_title_demo_scrolls_the_floors_and_nobody_is_hurt()
	{
		Saved();
		Load("00_Dalnenia_Title");
		// The title demo starts at 204 and climbs two floors in four seconds. Hurt does not lower
		// Player_hp there.
		Assert.Equal(204, Now_Data.me.stage_LV);
		Run(4);
		Assert.Equal(206, Now_Data.me.stage_LV);
		Assert.Contains(Now_Data.me.Slimes, s => s.gameObject.activeSelf);
		float hp = Now_Data.me.Player_hp;
		Player.me.Hurt(10);
		Assert.Equal(hp, Now_Data.me.Player_hp);
		// Escape on the title opens Exit_Panel and stops time. Exit followed by Exit_Close ends
		// with the engine quitting.
		Input.PressKey(KeyCode.Escape);
		Run(0.1f);
		Assert.True(Shown("Exit_Panel"));
		Assert.Equal(0, Time.timeScale);
		Send("PlayManager", "Go_To_Community");
		Assert.Contains("[url] https://community.example/towergame", Log);
		Send("PlayManager", "Exit");
		Send("PlayManager", "Exit_Close");
		Run(1.6f);
		Assert.True(Engine.Quitting);
	}

	[Theory]
	[InlineData(1, "Lobby")]
	[InlineData(0, "MainPlay")]
	public void GoToLobby_goes_to_the_lobby_on_a_saved_game(int firstPlay, string scene)
	{
		if (firstPlay > 0) Saved();
		Load("Title");
		Send("PlayManager", "GoToLobby");
		Run(1.6f);
		Assert.Equal(scene, Engine.SceneName);
		// FirstPlay ends at 1 in both cases.
		Assert.Equal(1, PlayerData.FirstPlay);
	}

	[Fact]
	public void GoToP_plays_the_prologue_and_the_ending_runs()
	{
		Saved();
		Load("Title");
		Send("PlayManager", "GoToP");
		Run(1.6f);
		Assert.Equal("Prolouge", Engine.SceneName);
		Load("Final_Ending");
		Assert.Equal(294, Now_Data.me.stage_LV);
		Run(4);
		Assert.True(Now_Data.me.stage_LV < 294);
	}

	[Theory]
	[InlineData("Final_Ending", "Stage_Down", 296)]
	[InlineData("Title", "Stage_Up", 204)]
	public void Demo_floors_stop_at_their_bounds(string scene, string move, int bound)
	{
		Saved();
		Load(scene);
		// The demo coroutine is stopped so that only the Stage_Up or Stage_Down call moves the
		// floor. Asked to move ten floors, the ending stops at 296 and the title stays at 204.
		PlayManager.me.StopCoroutine("Demo_Move");
		PlayManager.me.StartCoroutine(move, 10);
		Run(4);
		Assert.Equal(bound, Now_Data.me.stage_LV);
	}

	[Fact]
	public void Clearing_999F_counts_the_lifetime_and_plays_the_ending()
	{
		Saved(999);
		PlayerData.All_Kill = 500;
		PlayerData.Save();
		PlayerData.CurrentStage = 999;
		Load("MainPlay");
		// Event 22's after panel is opened directly. Three clicks on next, three and a half
		// seconds apart, step through it.
		PlayManager.me.Event_Panel[22].SetActive(false);
		PlayManager.me.EventNumber = 22;
		PlayManager.me.Event_After_Panel[22].SetActive(true);
		Run(1);
		for (int i = 0; i < 3; i++) { Send("button_next", "OnClick"); Run(3.5f); }
		Run(3);
		// The saved lifetime kill count of 500 is shown before the ending scene loads. Endding is
		// then 1 both in memory and in PlayerPrefs.
		Assert.Equal("500", Text("Last_Hunting_Label"));
		Run(6);
		Assert.Equal("Final_Ending", Engine.SceneName);
		Assert.Equal(1, PlayerData.Endding);
		Assert.Equal(1, PlayerPrefs.GetInt("Endding"));
	}

	[Fact]
	public void Progress_is_there_in_the_next_run()
	{
		Saved();
		Load("Lobby");
		Send("Lobby_Manager", "Power_Upgrade_pop");
		Run(0.6f);
		Send("Lobby_Manager", "Power_Upgrade_pop");
		Run(0.1f);
		// Gold and the power level are overwritten in memory only. After the file is read again,
		// the lobby shows level 2 and 2,420 gold, which proves the upgrade had been saved.
		PlayerData.Now_Gold = 0; PlayerData.character_Data[1].Power_Lv = 1;
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;	// a new run reads the file again
		Load("Lobby");
		Assert.Equal(2, PlayerData.character_Data[1].Power_Lv);
		Assert.Equal("2,420", Text("label_Now_Gold"));
	}
}

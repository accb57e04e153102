/*
 * Runs one play scene of a floor-climbing game, from stage setup through per-frame HUD updates,
 * stage clears, game over, results and scene exits. Control moves through the shared GS state:
 * StageSetting picks Event, Boss_Setting or Ready, and RealStart moves Ready to Play. Clear leads
 * through StageClear back into StageSetting on the next floor, while GameOver leads through Result
 * to End_Possible, the state that the Replay, Get_BonusCoin and Rank_Check handlers require. Run
 * data lives in Now_Data.me and saved totals in the static PlayerData. Pausing sets Time.timeScale
 * to 0, and resuming restores PlayerData.GameSpeed. Demo scenes skip the stage rules and instead
 * chain Stage_Up and Stage_Down to scroll between floors 204 and 296.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using SimpleJSON;

/// <summary>
/// One instance per scene, reached through the static me field by this class and by other scripts.
/// </summary>
public class PlayManager : MonoBehaviour
{
	/// <summary>
	/// Gates most behaviour. Update only ticks timers in Play, RealStart needs Ready, and the
	/// post-result buttons need End_Possible. End is set before any scene change so that the
	/// buttons cannot fire twice.
	/// </summary>
	public GameState GS;
	/// <summary>
	/// Assigned in Awake. When more than one instance exists, the one that awoke last wins.
	/// </summary>
	public static PlayManager me;
	/// <summary>
	/// Set for title, prologue and ending scenes. In those scenes play counting, HP and timer
	/// updates and StageSetting are skipped, and Demo_Move starts the scrolling loop instead.
	/// </summary>
	public bool Demo;
	/// <summary>
	/// Read only at the end of Stage_Up and Stage_Down to choose which scroll runs next.
	/// </summary>
	public bool Endding;
	public bool Title;
	/// <summary>
	/// Tween length for StageClear. Stage_Up and Stage_Down overwrite it with their own ramp
	/// starting at 0.1, so it no longer holds 1.5 after they run.
	/// </summary>
	public float TransitionTime = 1.5f;
	public UILabel stage_Label;
	public UILabel coin_Label;
	public UILabel Get_Coin_Label;
	public UILabel time_Label;
	public UILabel P_hp_Label;
	public UILabel M_hp_Label;
	public UILabel mp_Label;
	public UISlider Player_hp_Slider;
	public UISlider Magician_hp_Slider;
	public UISlider mp_Slider;
	public Transform target_Cam;
	public GameObject Bot_Block;
	public GameObject Top_Block;
	
	public Player Player_OBJ;
	public Player_Magician Wizard_OBJ;
	public Enemy Crazy_Player_A;
	public Enemy Crazy_Player_B;
	
	public GameObject black_Screen;
	public GameObject panel_Pause;
	public GameObject panel_GameOver;
	
	
	public GameObject End_Button_01;
	public GameObject End_Button_02;
	
	public GameObject Best_Kill;
	public GameObject Best_Stage;
	public GameObject Best_Gold;
	public GameObject Bonus_1F;
	
	public GameObject panel_Clear;
	public GameObject panel_LastClear;
	public GameObject GetCrystal_Panel;
	public UILabel Get_Crystal_label;
	
	public GameObject panel_Start;
	public GameObject Rank_BTN;
	
	public UILabel label_Final_Stage;
	public UILabel label_Remain_Stage;
	public UILabel label_Remain_Stage_word;
	public UILabel label_Hunting_Score;
	public UILabel label_final_Gold;
	public UILabel label_BonusGold;
	
	/// <summary>
	/// Running totals for the count-up animation in Result. Each one gains a tenth of its target
	/// ten times. They are never reset, so each scene load counts up only once.
	/// </summary>
	float Final_Score_for_recoding;
	float Stage_for_recoding;
	float Hunting_for_recoding;
	float Bonus_Coin_for_recoding;
	float Gold_for_recoding;
	
	public UILabel Last_Playtime_Label;
	public UILabel Last_Hunting_Label;
	public UILabel Last_Boss_Label;
	public UILabel Last_DMG_Label;
	public UILabel Last_Coin_Label;
	
	/// <summary>
	/// Count-up totals for Final_Result, filled in the same tenth-per-step way as the fields above.
	/// </summary>
	float Last_Playtime_recoding;
	float Last_Hunting_for_recoding;
	float Last_Boss_recoding;
	float Last_DMG_recoding;
	float Last_Coin_for_recoding;
	

	/// <summary>
	/// Seconds allowed for the floor, copied into PlayTime, which TimeUpdate counts down.
	/// </summary>
	public float LimitTime;
	public float PlayTime;
	/// <summary>
	/// Set once PlayTime reaches zero. It stops the countdown for the rest of the floor, and
	/// StageSetting clears it.
	/// </summary>
	public bool TimeOver;
	public bool BossStage;
	public bool SpecialStage;
	/// <summary>
	/// Set in StageSetting on boss floors. A boss already cleared gives Reward_Crystal 0.
	/// </summary>
	public bool Already_Cleared_Boss;
	public int Reward_Crystal;
	/// <summary>
	/// EventStage shows Event_Panel[EventNumber] before the floor starts. EventStage_After shows
	/// Event_After_Panel[EventNumber] after Clear. Both are rebuilt from GameData.EventStage in
	/// each StageSetting call.
	/// </summary>
	public bool EventStage;
	public bool EventStage_After;
	public int EventNumber;
	
	public int Need_BossCount;
	
	
	/// <summary>
	/// Per-floor statistics, zeroed in StageSetting and shown on the clear panel by
	/// Clear_Data_Update.
	/// </summary>
	public float playtime_ThisStage;
	public int kill_Slime_ThisStage;
	public int Get_Gold_ThisStage;
	public int Get_Crystal_ThisStage;
	public int Bonus_Gold_ThisStage;
	
	public UILabel Clear_playtime;
	public UILabel Clear_kill_Slime;
	public UILabel Clear_Get_Gold;
	public UILabel Clear_Get_Crystal;
	public UILabel Clear_Bonus_Gold;
	
	
	public GameObject Need_CoolTime;
	public GameObject Need_Mana;
	public GameObject Need_Time;
	public GameObject Need_Potion;
	
	public GameObject TimeOver_Panel;
	public Popup_Boss Boss_Panel;
	public GameObject Warning_Panel;
	public GameObject Exit_Panel;
	
	/// <summary>
	/// Indexed by EventNumber, so these arrays need an entry for every event row in
	/// GameData.EventStage.
	/// </summary>
	public GameObject[] Event_Panel;
	public GameObject[] Event_After_Panel;
	/// <summary>
	/// Indexed by item number 0 to 6. ItemGet and Item_Finish loop over Item_Get_Effect.Length and
	/// index Item_Fin_Effect with the same counter, so Item_Fin_Effect must be at least as long.
	/// </summary>
	public GameObject[] Item_Get_Effect;
	public GameObject[] Item_Fin_Effect;
	/// <summary>
	/// One icon per held potion. Potion_Get caps the count at 3, so slots 0 to 2 are used.
	/// </summary>
	public GameObject[] Potion_image;
	
	/// <summary>
	/// Parallel arrays. Buff_Time and Buff_Checker are indexed by item number, Skill_Time and
	/// Skill_Checker by skill index. Buff_Time_Update counts the active entries down while GS is
	/// Play.
	/// </summary>
	public float[] Buff_Time;
	public bool[] Buff_Checker;
	public float[] Skill_Time;
	public bool[] Skill_Checker;
	
	/// <summary>
	/// Indexed directly by floor number. Start copies the four template Grounds at 0 to 3 into
	/// stage_LV-1 through stage_LV+2, and Stage_Up also reads stage_LV-2, so the array must reach
	/// two floors past the highest floor played.
	/// </summary>
	public Ground[] Stages;
	/// <summary>
	/// Slots 0 and 1 are the two stacked scrolling backgrounds, with slot 0 kept as the upper one.
	/// Slot 2 only serves as the swap temporary.
	/// </summary>
	public GameObject[] Background;
	
	public GameObject joystick;
	public GameObject skill_button;
	public GameObject potion_button;
	public Animator Lobby_Icon;
	
	
	public GameObject AutoPlayNoButton;
	
	public GameObject AutoNeed_panel;
	
	public GameObject ShareWindow;
	
	public GameObject panel_Event_B;
	
	/// <summary>
	/// Easing used for the floor and background tweens in StageClear.
	/// </summary>
	public iTween.EaseType easeType;
	/// <summary>
	/// While true, OnApplicationPause neither plays a sound nor pauses the game.
	/// </summary>
	public bool Logining;
	
	
	public bool Proluoge;
	public GameObject First_Screen;

	
	void Awake ()
	{
		// Set first so that anything called later in this frame can use PlayManager.me.
		me = this;
		// Started by name, so the coroutine on Loading must be named exactly "Loading_End".
		if (Loading.me != null) {
			Loading.me.StartCoroutine ("Loading_End");
		}
		
		// Picks the ad game id for the platform. The editor reuses the Android id, and other
		// platforms leave ads uninitialized.
		switch(Application.platform)
        {
            case RuntimePlatform.Android:
				Advertisement.Initialize("ANDROID_GAME_ID_PLACEHOLDER",false);
                break;

            case RuntimePlatform.IPhonePlayer:
				Advertisement.Initialize("IOS_GAME_ID_PLACEHOLDER",false);
                break;
			
			case RuntimePlatform.WindowsEditor:
				Advertisement.Initialize("ANDROID_GAME_ID_PLACEHOLDER",false);
				break;
        }
		
	}
	
	void Start ()
	{
		
		// Real play counts the run. A spare-potion perk calls Potion_Get three times, which fills
		// the potion slots up to the cap of 3.
		if (!Demo) {
			PlayerData.All_Play_Count++;
			if(Now_Data.me.SparePotion)
			{
				Potion_Get();
				Potion_Get();
				Potion_Get();
			}
		} else {
			if (Lobby_Icon != null) {
				// Random.Range with int bounds excludes the maximum, so one of the first 12 boss
				// animators (indices 0 to 11) is picked.
				Lobby_Icon.runtimeAnimatorController = Now_Data.me.Boss_Slime_animators [Random.Range (0, 12)];
			}
			
			Magician_hp_Slider.gameObject.SetActive (false);
			Player_hp_Slider.gameObject.SetActive (false);
			
			// Demo floors are fixed. Prologue and title start at 204 and scroll upward in floor
			// number, other demos start at 294 and scroll downward. Both give Monster_Lv
			// (204-1)/100 = 2 and (294-1)/100 = 2.
			if (Proluoge || Title) {
				Now_Data.me.stage_LV = 204;
			} else {
				Now_Data.me.stage_LV = 294;
			}
			
			
			Now_Data.me.Monster_Lv = (Now_Data.me.stage_LV - 1) / 100;

			Player_Magician.me.animator.SetBool ("Event", false);
			Player_Magician.me.animator.SetBool ("Idle", false);
		}
		
		// Reuses the four template Grounds at the current floor's indices, so each template is
		// then reachable through two slots. Writing from +2 downward reads each template before
		// any write can replace it. With stage_LV 2, going bottom-up would set Stages[1] to
		// template 0 first, and Stages[2] would then copy that instead of template 1.
		Stages [Now_Data.me.stage_LV + 2] = Stages [3];
		Stages [Now_Data.me.stage_LV + 1] = Stages [2];
		Stages [Now_Data.me.stage_LV] = Stages [1];
		Stages [Now_Data.me.stage_LV - 1] = Stages [0];
		
		// Relabels the shared objects with their real floor numbers before Map_Setting builds each
		// map.
		Stages [Now_Data.me.stage_LV + 2].stage_Lv = Now_Data.me.stage_LV + 2;
		Stages [Now_Data.me.stage_LV + 1].stage_Lv = Now_Data.me.stage_LV + 1;
		Stages [Now_Data.me.stage_LV].stage_Lv = Now_Data.me.stage_LV;
		Stages [Now_Data.me.stage_LV - 1].stage_Lv = Now_Data.me.stage_LV - 1;
		
		
		Stages [Now_Data.me.stage_LV + 2].Map_Setting ();
		Stages [Now_Data.me.stage_LV + 1].Map_Setting ();
		Stages [Now_Data.me.stage_LV].Map_Setting ();
		Stages [Now_Data.me.stage_LV - 1].Map_Setting ();
		
		int Random_Val = Now_Data.me.stage_LV % 100;
		if (Random_Val == 0) {
			Random_Val = 1;
		}
		int Random_Index = Random_Val / 10;
		if (Random_Index == 0) {
			Random_Index = 1;
		}
		
		
		// Each floor is 15 units of background height. Floor 37 puts slot 0 at 555 and slot 1 at
		// 555-1500 = -945. At or below 200 (floor%100 up to 13), slot 1 goes 1500 above instead
		// and the slots swap, so slot 0 is always the upper piece. For example, floor 5 gives 75
		// and 1575, and after the swap slot 0 is the one at 1575.
		Background [0].transform.position = new Vector3 (0, (Now_Data.me.stage_LV % 100) * 15, 0);
		Background [1].transform.position = new Vector3 (0, Background [0].transform.position.y - 1500, 0);
		if (Background [0].transform.position.y <= 200) {
			Background [1].transform.position = new Vector3 (0, Background [0].transform.position.y + 1500, 0);
			Background [2] = Background [0];
			Background [0] = Background [1];
			Background [1] = Background [2];
		}

		
		// Real play builds the floor and the control layout. Demos start the scroll loop after 0.5
		// s, or after 23 s in the prologue.
		if (!Demo) {
			StageSetting ();
			Controller_Setting ();
		} else {
			SoundManager.me.PlayBGM_Play ();
			if (!Proluoge) {
				StartCoroutine ("Demo_Move", 0.5f);
			} else {
				StartCoroutine ("Demo_Move", 23f);
			}
		}
	}
	
	public void Update ()
	{
		// Runs in every state so that the MP bar keeps easing during events and pauses.
		Mp_Update ();
		
		if (GS == GameState.Play) {
			Buff_Time_Update ();
			if (!Demo) {
				Hp_Update ();
				TimeUpdate ();
			}
			// Time.timeScale can be 0 while GS is still Play only after the demo branch of Pause,
			// which opens Exit_Panel without changing GS. In that case Escape closes the panel
			// instead of pausing again.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(Time.timeScale == 0)
				{
					Exit_Close();
				}
				else{
					Pause();
				}
			}
		} else if (GS == GameState.Pause) {
			// Demo scenes never enter Pause, so this branch only resumes real play.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(Demo == false)
				{
					UnPause();
				}
			}
		}
	}
	
	public void Controller_Setting ()
	{
		// Controller 0 puts the joystick on the left and the skill and potion buttons on the
		// right. Any other value mirrors the x positions.
		if (PlayerData.Controller == 0) {
			joystick.transform.localPosition = new Vector3 (-140, 200, 0);
			skill_button.transform.localPosition = new Vector3 (140, 200, 0);
			potion_button.transform.localPosition = new Vector3 (70, 326, 0);
		} else {
			joystick.transform.localPosition = new Vector3 (140, 200, 0);
			skill_button.transform.localPosition = new Vector3 (-140, 200, 0);
			potion_button.transform.localPosition = new Vector3 (-70, 326, 0);
		}
		
		// The button showing that auto play is off stays visible whenever auto is off.
		if(Now_Data.me.Auto == false)
		{
			AutoPlayNoButton.SetActive(true);
		}
	}
	
	public void ChangePlayer ()
	{
		
		// Toggles between control slots 0 and 1 through the joystick.
		if (Joystick.me.PlayerNumber == 0) {
			Joystick.me.PlayerCheck (1);
		} else {
			Joystick.me.PlayerCheck (0);
		}
	}
	
	public void ChangePlayerToWizard ()
	{
		// Taking direct control of slot 1 turns auto play off, but only where auto play is
		// unlocked.
		if (Now_Data.me.Auto_Possible)
		{
			Now_Data.me.Auto = false;
			AutoPlayNoButton.SetActive(true);
		}
		
		Joystick.me.PlayerCheck (1);
	}
	
	public void ChangePlayerToSwordman ()
	{
		// Returning to slot 0 turns auto play back on when it is unlocked. MoveEnd first stops any
		// joystick movement in progress.
		if (Now_Data.me.Auto_Possible)
		{
			Now_Data.me.Auto = true;
			Joystick.me.MoveEnd();
			AutoPlayNoButton.SetActive(false);
		}
		Joystick.me.PlayerCheck (0);
	}
	
	public void AutoPlay ()
	{
		// Without the auto-play unlock, the request only opens the pop-up that explains the
		// requirement.
		if (Now_Data.me.Auto_Possible) {
			if (Now_Data.me.Auto) {
				// Turning auto off hands the swordsman back to manual control: state reset, move
				// animation stopped and normal speed restored. Turning it on stops the joystick
				// and makes the swordsman start searching for a target.
				Player.me.PS = PlayerState.Normal;
				Player.me.animator.SetBool ("Move", false);
				Player.me.move_Speed = Now_Data.me.Player_move_Speed;
				Now_Data.me.Auto = false;
				SoundManager.me.Setting();
				AutoPlayNoButton.SetActive(true);
			} else {
				Now_Data.me.Auto = true;
				Joystick.me.MoveEnd();
				SoundManager.me.Setting();
				AutoPlayNoButton.SetActive(false);
				Player.me.Finding ();
			}
		}
		else
		{
			AutoNeed_Open();
		}
	}
	
	public void AutoNeed_Open()
	{
		// Only opens during Play. It freezes time and switches to Pause so that Update stops
		// ticking timers.
		if(GS == GameState.Play)
		{
			SoundManager.me.Warning ();
			
			Time.timeScale = 0f;
			AutoNeed_panel.SetActive(true);
			GS = GameState.Pause;
		}
	}
	
	public void AutoNeed_Close()
	{
		SoundManager.me.Click_2();
		
		// Resumes at the configured game speed rather than at 1, and puts GS back to Play whatever
		// state it had before.
		Time.timeScale = PlayerData.GameSpeed;
		AutoNeed_panel.SetActive(false);
		GS = GameState.Play;
	}

	void OnApplicationPause (bool pauseStatus)
	{
		// Plays the warning sound on both losing and regaining focus. Only losing focus pauses,
		// and Pause itself acts only during Play.
		if(Logining == false)
		{
			SoundManager.me.Warning();
			if (pauseStatus) {
				Pause ();
			}
		}
	}
	
	public void Exit_Close()
	{
		SoundManager.me.Click_2();
		
		// Undoes the demo-mode Pause. GS was never changed there, so only the time scale and the
		// panel need restoring.
		Time.timeScale = PlayerData.GameSpeed;
		Exit_Panel.SetActive(false);
	}
	
	public IEnumerator Exit ()
	{
		SoundManager.me.Click_2();
		
		// WaitForSeconds counts scaled time, so the time scale must be non-zero before the 1.5 s
		// fade wait or Application.Quit would never be reached from a paused game.
		Time.timeScale = PlayerData.GameSpeed;
		
		black_Screen.SetActive (true);
		
		UM_Notifications.me.End_Noti();
		
		yield return new WaitForSeconds(1.5f);
		Application.Quit ();
	}
	
	public void StageSetting ()
	{
		SoundManager.me.PlayBGM_Play ();
		
		// Refreshes the HUD and zeroes the per-floor counters. StageClear calls this again after
		// each clear, so every floor starts from this state.
		stage_Label.text = string.Format ("{0:N0}F", Now_Data.me.stage_LV);
		coin_Label.text = string.Format ("{0:N0}", Now_Data.me.get_Coin);
		
		playtime_ThisStage = 0;
		kill_Slime_ThisStage = 0;
		Get_Gold_ThisStage = 0;
		Get_Crystal_ThisStage = 0;
		TimeOver = false;
		EventStage = false;
		EventStage_After = false;
		BossStage = false;
		
		Bonus_Gold_ThisStage = GameData.Stage_BonusGold (Now_Data.me.stage_LV);
		
		LimitTime = GameData.Stage_Limit_time (Now_Data.me.stage_LV);
		// Adds a 10 s bonus on top of the GameData limit when the Comedown flag is set.
		if(Now_Data.me.Comedown)
		{
			LimitTime += 10;
		}
		PlayTime = LimitTime;
		time_Label.text = string.Format ("{0:N2}", PlayTime);
		
		
		// Spawn interval for the current floor's Ground, from GameData.
		Stages [Now_Data.me.stage_LV].regen_Time = GameData.Stage_Regentime (Now_Data.me.stage_LV);
		
		// MP restarts at zero each floor. The target comes from GameData and is also the divisor
		// in Mp_Update.
		Now_Data.me.mp = 0;
		Now_Data.me.Target_mp = GameData.Stage_need_MP (Now_Data.me.stage_LV);
		
		mp_Label.text = string.Format ("{0:N0}/{1:N0}", Now_Data.me.mp, Now_Data.me.Target_mp);
		
		GameData.Stage_slime_Setting ();
		
		// Every tenth floor has a boss with index floor/10. For example, floor 230 gives boss 23
		// and, if not yet cleared, 1 + 23/10 = 3 crystals.
		if (Now_Data.me.stage_LV % 10 == 0) {
			BossStage = true;
			Now_Data.me.boss_Number = Now_Data.me.stage_LV / 10;
			
			if (PlayerData.Boss_Clear [Now_Data.me.boss_Number] > 0) {
				Already_Cleared_Boss = true;
				Reward_Crystal = 0;
			} else {
				Already_Cleared_Boss = false;
				Reward_Crystal = 1 + (Now_Data.me.boss_Number / 10);
			}
		}
		
		
		// GameData.EventStage is a two-column table, so Length/2 is its row count. Column 0 is the
		// floor, and column 1 is 0 for an event before the floor, 1 for before and after, or 2 for
		// after only. Finished events are skipped, and a later matching row overrides an earlier
		// one.
		for (int i = 0; i < GameData.EventStage.Length / 2; i++) {
			if (GameData.EventStage [i, 0] == Now_Data.me.stage_LV && PlayerData.Event_Fin [i] == 0) {
				if (GameData.EventStage [i, 1] == 0) {
					EventStage = true;
					EventStage_After = false;
					EventNumber = i;
				} else if (GameData.EventStage [i, 1] == 1) {
					EventStage = true;
					EventStage_After = true;
					EventNumber = i;
				} else if (GameData.EventStage [i, 1] == 2) {
					EventStage = false;
					EventStage_After = true;
					EventNumber = i;
				}
			}
		}
		
		
		// Only one path starts the floor. An event waits for Event_Clear, a boss runs
		// Boss_Setting, and otherwise the game waits in Ready for RealStart.
		if (EventStage) {
			
			SoundManager.me.PlayBGM_Event();
			
			Event_Panel [EventNumber].SetActive (true);
			GS = GameState.Event;
			
			Player_Magician.me.animator.SetBool ("Idle", true);
			
			me.Player_hp_Slider.gameObject.SetActive (false);
			me.Magician_hp_Slider.gameObject.SetActive (false);
			
			// Restores normal speed in case this runs after a paused or frozen screen, so event
			// animations play.
			Time.timeScale = PlayerData.GameSpeed;

		} else {
			if (BossStage) {
				StartCoroutine ("Boss_Setting");
				
			} else {
				GS = GameState.Ready;
				if (panel_Start != null) {
					panel_Start.SetActive (true);
				}
			}
		}
	}
	
	public void RealStart ()
	{
		// Ignored outside Ready, so a second tap on the start panel cannot restart spawning.
		if (GS == GameState.Ready) {
			GS = GameState.Play;
			Stages [Now_Data.me.stage_LV].Making_Start ();
			
			Player.me.PS = PlayerState.Normal;
			Player.me.Finding ();
			
			Player_Magician.me.PS = PlayerState.Normal;

			Player_Magician.me.animator.SetBool ("Event", false);
			Player_Magician.me.animator.SetBool ("Idle", false);
			
			// Only the first active, living boss is woken, because of the break. All active,
			// living crazy players are woken.
			for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i++) {
				if (Now_Data.me.Boss_Slimes [i].gameObject.active && Now_Data.me.Boss_Slimes [i].ES != EnemyState.Die) {
					
					Now_Data.me.Boss_Slimes [i].animator.SetTrigger ("Idle");
					break;
				}
			}
			for (int i = 0; i < Now_Data.me.Crazy_Players.Length; i++) {
				if (Now_Data.me.Crazy_Players [i].gameObject.active && Now_Data.me.Crazy_Players [i].ES != EnemyState.Die) {
					Now_Data.me.Crazy_Players [i].animator.SetTrigger ("Idle");
				}
			}
		}
	}

	public void Pause ()
	{
		// Acts only during Play. Demos get the exit prompt instead of the pause panel and keep GS
		// as Play, which Update relies on to close that prompt.
		if(GS == GameState.Play)
		{
			if(Demo == false)
			{
				if(GS != GameState.Event && GS != GameState.End)
				{
					GS = GameState.Pause;
				}
				
				panel_Pause.SetActive (true);
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 0f;
				Exit_Panel.SetActive(true);
			}
		}
	}
	
	public void UnPause ()
	{
		// Event and End are kept so that closing the pause panel cannot resume gameplay in the
		// middle of an event or after the run has ended.
		if(GS != GameState.Event && GS != GameState.End)
		{
			GS = GameState.Play;
		}
		
		panel_Pause.SetActive (false);
		Time.timeScale = PlayerData.GameSpeed;
	}

	public IEnumerator Replay ()
	{
		// Setting End before the fade blocks repeated presses during the 1.5 s wait.
		if(GS == GameState.End_Possible)
		{
			GS = GameState.End;
			SoundManager.me.Click_2 ();
			
			black_Screen.SetActive (true);
			
			yield return new WaitForSeconds (1.5f);
			Application.LoadLevel ("MainPlay");
		}
	}
	
	public void CoinGet (int Count)
	{
		// Coins are only counted when Get_Coin_Label is assigned. Without it the call changes
		// nothing.
		if (Get_Coin_Label != null) {
			// Turning the label off and on again restarts whatever it plays when enabled, so every
			// pickup shows.
			Get_Coin_Label.gameObject.SetActive (false);
			Get_Coin_Label.text = string.Format ("+{0}", Count);
			Get_Coin_Label.gameObject.SetActive (true);
			
			Now_Data.me.get_Coin += Count;
			Get_Gold_ThisStage += Count;
			
			coin_Label.text = string.Format ("{0:N0}", Now_Data.me.get_Coin);
		}
	}
	
	public IEnumerator CrystalGet ()
	{
		// Counts the crystal at once. The panel refresh waits for the end of the frame and shows
		// the floor's running crystal total.
		PlayerData.Now_Crystal++;
		Get_Crystal_ThisStage++;
		yield return new WaitForEndOfFrame ();
		GetCrystal_Panel.SetActive (false);
		Get_Crystal_label.text = string.Format ("+{0}", Get_Crystal_ThisStage);
		GetCrystal_Panel.SetActive (true);
	}
	
	public void ItemGet (int Item_Number)
	{
		// Every item, potions included, starts a 10 s timer, or 20 s with Item_Time_Buff. For
		// items 3 and 6, Item_Finish does nothing when that timer runs out.
		me.Buff_Checker [Item_Number] = true;
		me.Buff_Time [Item_Number] = 10;
		
		if (Now_Data.me.Item_Time_Buff) {
			me.Buff_Time [Item_Number] += 10;
		}
		
		// Hides every pickup and expiry effect first, so only the newest effect is visible.
		for (int i = 0; i < Item_Get_Effect.Length; i++) {
			Item_Get_Effect [i].SetActive (false);
			Item_Fin_Effect [i].SetActive (false);
		}
		
		switch (Item_Number) {
		case 0:
			Item_Get_Effect [Item_Number].SetActive (false);
			Item_Get_Effect [Item_Number].SetActive (true);
			
			Now_Data.me.Infinity_mode = true;
			
			break;
			
		case 1: // Magnetic
			Item_Get_Effect [Item_Number].SetActive (false);
			Item_Get_Effect [Item_Number].SetActive (true);
			Now_Data.me.Magnetic = true;

			break;
			
		case 2: // Attack_Speed_Up
			Item_Get_Effect [Item_Number].SetActive (false);
			Item_Get_Effect [Item_Number].SetActive (true);
			Now_Data.me.Attack_Double = true;
			
			break;
		case 3:
			// Items 3 and 6 give a potion instead of a timed buff.
			Potion_Get ();
			break;

		case 4:
			Item_Get_Effect [Item_Number].SetActive (false);
			Item_Get_Effect [Item_Number].SetActive (true);
			Now_Data.me.Invinsible = true;
			break;
			
		case 5:  // Sprint
			Item_Get_Effect [Item_Number].SetActive (false);
			Item_Get_Effect [Item_Number].SetActive (true);
			Now_Data.me.Fast = true;
			Player.me.Bless_EF.SetActive (true);
			
			break;
			
		case 6:
			Potion_Get ();
			

			break;
			
		}
		
	}
	
	public void Item_Finish (int Number)
	{
		// Called by Buff_Time_Update after the timer for item Number reaches zero. It plays that
		// item's expiry effect and clears the matching Now_Data flag.
		for (int i = 0; i < Item_Get_Effect.Length; i++) {
			Item_Get_Effect [i].SetActive (false);
			Item_Fin_Effect [i].SetActive (false);
		}
		Item_Fin_Effect [Number].SetActive (false);
		Item_Fin_Effect [Number].SetActive (true);
		
		switch (Number) {
		case 0:
			
			
			Now_Data.me.Infinity_mode = false;
			SoundManager.me.Buff_End ();
			// Spawns the buff-end effect at both characters, using the pool counter that Make_OBJ
			// advances by ref.
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player.me.animator.transform.position);
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.animator.transform.position);
			break;
			
		case 1: // Magnetic
			
			Now_Data.me.Magnetic = false;
			SoundManager.me.Buff_End ();
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player.me.animator.transform.position);
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.animator.transform.position);
			break;
			
		case 2: // Attack_Speed_Up
			Now_Data.me.Attack_Double = false;
			SoundManager.me.Buff_End ();
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player.me.animator.transform.position);
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.animator.transform.position);
			break;
			
		case 3:
			break;
			
		case 4:
			Now_Data.me.Invinsible = false;
			Player.me.Shield_Particle.SetActive (false);
			Player_Magician.me.Shield_Particle.SetActive (false);
			SoundManager.me.Buff_End ();
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player.me.animator.transform.position);
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.animator.transform.position);
			break;
			
		case 5:  // Sprint
			// Fast is also held by skill 0. While that skill is active the sprint flag stays on,
			// and only the aura effect is removed.
			if(!Skill_Checker[0])
			{
				Now_Data.me.Fast = false;
			}
			Player.me.Bless_EF.SetActive (false);
			SoundManager.me.Buff_End ();
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player.me.animator.transform.position);
			Now_Data.Make_OBJ (Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.animator.transform.position);
			break;
			
		case 6:
			break;
			
		}
		
	}
	
	public void Potion_Get ()
	{
		// Plays the potion pickup effect even when the stock is already full.
		Item_Get_Effect [6].SetActive (false);
		Item_Get_Effect [6].SetActive (true);
		
		
		// Increments and then clamps, so a fourth potion is dropped with no new icon. From 1
		// potion the count becomes 2, and slot 1 blinks and is shown.
		Now_Data.me.HealingPotion_count++;
		if (Now_Data.me.HealingPotion_count > 3) {
			Now_Data.me.HealingPotion_count = 3;
		}
		else
		{
			Now_Data.Make_OBJ (Now_Data.me.effect_Blink, ref Now_Data.effect_Blink_Number, Potion_image [Now_Data.me.HealingPotion_count - 1].transform.position);		
			Potion_image [Now_Data.me.HealingPotion_count - 1].SetActive (true);
		}
	}
	
	public void Potion_Using ()
	{
		// Usable in Play and Ready. With no potions it only shows the warning.
		if (GS == GameState.Play || GS == GameState.Ready) {
			if (Now_Data.me.HealingPotion_count <= 0) {
				SoundManager.me.Warning ();
				me.Need_Potion.SetActive (false);
				me.Need_Potion.SetActive (true);
			} else {

				Joystick.me.MoveEnd ();
				
				// Decrements first and then uses the new count as the index, so the most recently
				// filled slot is emptied. For example, 2 potions become 1 and Potion_image[1] is
				// hidden.
				Now_Data.me.HealingPotion_count--;
				Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Potion_image [Now_Data.me.HealingPotion_count].transform.position);		
				Potion_image [Now_Data.me.HealingPotion_count].SetActive (false);
				HealingPotion_Get ();
			}
		}
	}
	
	public void HealingPotion_Get ()
	{
		SoundManager.me.HP_Get ();
		
		float P_heal = 0;
		float M_heal = 0;
		
		// Heals 10% of each character's max HP, or 15% with Potion_Buff. A max of 800 gives 80, or
		// 120.
		P_heal += Now_Data.me.Player_max_hp * 0.1f;
		M_heal += Now_Data.me.Wizard_max_hp * 0.1f;
		
		if (Now_Data.me.Potion_Buff) {
			P_heal += Now_Data.me.Player_max_hp * 0.05f;
			M_heal += Now_Data.me.Wizard_max_hp * 0.05f;
		}
		
		Player.me.Heal (P_heal);
		Player_Magician.me.Heal (M_heal);
		
	}

	public void TimeUpdate ()
	{
		if (!TimeOver) {
			// The coin label is refreshed every frame so that coins added by other scripts also
			// appear.
			coin_Label.text = string.Format ("{0:N0}", Now_Data.me.get_Coin);

			PlayTime -= Time.deltaTime;
			
			time_Label.text = string.Format ("{0:N2}", PlayTime);
			// The five-second warning plays once, because it only fires while Need_Time is still
			// hidden.
			if(PlayTime <= 5)
			{
				if(Need_Time.active == false)
				{
					Need_Time.SetActive(true);
					SoundManager.me.Warning();
				}
			}
			// At zero the timer clamps and stops, danger music starts, every active slime turns
			// crazy and the Ground gets its own time-over call. The floor keeps going until it is
			// cleared or lost.
			if (PlayTime <= 0) {
				
				SoundManager.me.PlayBGM_Danger ();
				
				PlayTime = 0;
				TimeOver = true;
				Need_Time.SetActive(false);
				TimeOver_Panel.SetActive (true);
				time_Label.text = "Danger";
				AllSlimeChange ();
				Stages [Now_Data.me.stage_LV].TimeOver ();
			}
		}
		
		// Counts outside the TimeOver check, so the clear panel reports the full time spent,
		// overtime included.
		playtime_ThisStage += Time.deltaTime;
	}

	public IEnumerator Get_BonusCoin ()
	{
		// Only from End_Possible. It sets End so that the bonus cannot be claimed twice.
		// Get_AD_Call later restores End_Possible.
		if (GS == GameState.End_Possible) {
			if (Application.platform == RuntimePlatform.Android) {
				SoundManager.me.Click_2 ();
				GS = GameState.End;
				
				label_BonusGold.text = string.Format ("{0:N0}", Now_Data.me.Bonus_Coin);
				
				// On Android the bonus is paid after 0.3 s whether or not an ad was ready to show.
				if (Advertisement.isReady ()) {
					Advertisement.Show ();
				}
				yield return new WaitForSeconds (0.3f);
				Get_AD_Call ();
				
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				SoundManager.me.Click_2 ();
				ShareWindow.SetActive (true);
				
				GS = GameState.End;
				
				Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, ShareWindow.transform.position);			
				
				label_BonusGold.text = string.Format ("{0:N0}", Now_Data.me.Bonus_Coin);
				yield return new WaitForSeconds (0.3f);
			}
		}
	}
	
	public IEnumerator Share_to_Facebook ()
	{
		
		// Hides the share window, posts a screenshot, and pays the bonus 1.5 s later only when
		// ShareWindow is assigned.
		if (ShareWindow != null) {
			ShareWindow.SetActive (false);
		}
		
		UM_Social.me.ScreenshotToFacebook ();

		Debug.Log("SNS.");
		yield return new WaitForSeconds (1.5f);
		
		if (ShareWindow != null) {
			Get_AD_Call ();
		}
	}
	
	public IEnumerator Share_to_Twitter ()
	{
		
		if (ShareWindow != null) {
			ShareWindow.SetActive (false);
		}
		
		UM_Social.me.ScreenshotToTwitter ();

		Debug.Log("SNS.");
		yield return new WaitForSeconds (1.5f);
		
		if (ShareWindow != null) {
			Get_AD_Call ();
		}
	}
	
	public void Get_AD_Call ()
	{
		SoundManager.me.GetCoins ();
		
		// Credits the bonus to both the current and the lifetime gold and then zeroes it, so any
		// later call adds 0. Save_Fight persists it, and End_Possible re-enables the result
		// buttons.
		PlayerData.Now_Gold += Now_Data.me.Bonus_Coin;
		PlayerData.All_Get_Gold += Now_Data.me.Bonus_Coin;
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_BonusGold.transform.position);
		Now_Data.me.Bonus_Coin = 0;
		
		label_BonusGold.text = string.Format ("{0:N0}", Now_Data.me.Bonus_Coin);
		
		PlayerData.Save_Fight ();
		
		GS = GameState.End_Possible;
	}
	
	public IEnumerator GoToP ()
	{
		SoundManager.me.Click_2 ();
		
		black_Screen.SetActive (true);
		
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("Prolouge");
	}
	
	public IEnumerator GoToVill ()
	{
		// Banks the run's coins and saves before leaving. After Result has run, get_Coin is
		// already 0, so nothing is added twice.
		PlayerData.All_Get_Gold += Now_Data.me.get_Coin;
		PlayerData.Now_Gold += Now_Data.me.get_Coin;
		
		PlayerData.GoldBonus1F = false;
		
		PlayerData.Save_Fight ();
		
		// The pause panel leaves timeScale at 0, so it is restored before the scaled 1.5 s wait.
		Time.timeScale = PlayerData.GameSpeed;
		
		GS = GameState.End;
		SoundManager.me.Click_2 ();		
		
		black_Screen.SetActive (true);
		
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("Lobby");
	}
	
	public IEnumerator Rank_Check ()
	{
		// Opens the leaderboard half a second after the click sound, but only once results are
		// done.
		if (GS == GameState.End_Possible) {
			SoundManager.me.Click ();
			yield return new WaitForSeconds (0.5f);
			
			UM_GameService.me.Show_Board();

			Debug.Log ("Rank");
		}
	}
	
	public void Share_now ()
	{
		// Posts a screenshot with no reward and no state change.
		UM_Social.me.ScreenshotToFacebook ();

		Debug.Log("SNS");
	}
	
	public void Buff_Time_Update ()
	{
		// Uses scaled time, so timers freeze while paused. Each flag is cleared before its finish
		// call, so the finish runs only once per timer.
		for (int i = 0; i < Buff_Checker.Length; i++) {
			if (Buff_Checker [i]) {
				Buff_Time [i] -= Time.deltaTime;
				
				if (Buff_Time [i] <= 0) {
					Buff_Checker [i] = false;
					Item_Finish (i);
				}
				
			}
		}
		
		for (int i = 0; i < Skill_Checker.Length; i++) {
			if (Skill_Checker [i]) {
				Skill_Time [i] -= Time.deltaTime;
				
				if (Skill_Time [i] <= 0) {
					Skill_Checker [i] = false;
					Player.me.Skill_Finish (i);
				}
				
			}
		}
	}
	
	public void Mp_Update ()
	{
		// Divides by Target_mp, which StageSetting sets. The bar moves 5% of the remaining gap
		// each frame: from 0 toward 1 it reads 0.05, then 0.0975. The easing therefore depends on
		// frame rate.
		float value = Now_Data.me.mp / Now_Data.me.Target_mp;
		
		mp_Slider.sliderValue = Mathf.Lerp (mp_Slider.sliderValue, value, 0.05f);
		
		// The label is left alone outside Play and Ready, so the "STAGE CLEAR!" text set in Clear
		// stays visible.
		if (GS == GameState.Play || GS == GameState.Ready) {
			mp_Label.text = string.Format ("{0:N0}/{1:N0}", Now_Data.me.mp, Now_Data.me.Target_mp);
		}
	}
	
	public void Hp_Update ()
	{
		// Negative HP is clamped to zero before the ratios, so the bars never go below empty.
		if (Now_Data.me.Player_hp < 0) {
			Now_Data.me.Player_hp = 0;
		}
		
		if (Now_Data.me.Wizard_hp < 0) {
			Now_Data.me.Wizard_hp = 0;
		}
		
		
		float value = Now_Data.me.Player_hp / Now_Data.me.Player_max_hp;
		
		float Sec_value = Now_Data.me.Wizard_hp / Now_Data.me.Wizard_max_hp;
		
		// Same 5%-per-frame easing as the MP bar. The labels are optional and skipped when
		// unassigned.
		Player_hp_Slider.sliderValue = Mathf.Lerp (Player_hp_Slider.sliderValue, value, 0.05f);
		Magician_hp_Slider.sliderValue = Mathf.Lerp (Magician_hp_Slider.sliderValue, Sec_value, 0.05f);
		if (P_hp_Label != null) {
			P_hp_Label.text = string.Format ("{0:N0}/{1:N0}", Now_Data.me.Player_hp, Now_Data.me.Player_max_hp);
		}
		if (M_hp_Label != null) {
			M_hp_Label.text = string.Format ("{0:N0}/{1:N0}", Now_Data.me.Wizard_hp, Now_Data.me.Wizard_max_hp);
		}
	}
	
	public IEnumerator GameOver ()
	{
		// Stops spawning and clears enemies and projectiles before switching to End, so nothing
		// keeps attacking on the game-over panel.
		Stages [Now_Data.me.stage_LV].End ();
		AllSlimeDie ();
		AllMisile_Remove ();
		
		GS = GameState.End;
		SoundManager.me.PlayBGM_End();
		SoundManager.me.GameOver ();
		Player_hp_Slider.sliderValue = 0;
		Magician_hp_Slider.sliderValue = 0;
		panel_GameOver.SetActive (true);
		yield return new WaitForSeconds (2f);	
		
		// Empties every held item except the last entry, since the loop stops at Length-1.
		for (int i = 0; i < PlayerData.Item_Having.Length - 1; i++) {
			PlayerData.Item_Having [i] = 0;
		}
		
		// A tenth of the run's coins is added as a bonus. For example, 1230 becomes 1353.
		if (Now_Data.me.Bonus_From1F) {
			Now_Data.me.get_Coin += Now_Data.me.get_Coin / 10;
		}
		StartCoroutine ("Result");
	}
	
	public IEnumerator Result ()
	{
		yield return new WaitForSeconds (0.1f);
		SoundManager.me.Counting ();

		// Each tally adds a tenth of its target ten times, 0.05 s apart, so about half a second
		// later the label shows the full value.
		for (int i = 0; i < 10; i++) {
			Stage_for_recoding += Now_Data.me.stage_LV * 0.1f;
			label_Final_Stage.text = string.Format ("{0:N0}F", Stage_for_recoding);

			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Final_Stage.gameObject.transform.position);			
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.6f);
		if (PlayerData.Best_Stage < Now_Data.me.stage_LV) {
			Best_Stage.SetActive (true);
			PlayerData.Best_Stage = Now_Data.me.stage_LV;
			UM_GameService.me.ReportScore (PlayerData.Best_Stage);
			
		}

		yield return new WaitForSeconds (0.1f);
		// Shows the floors left to the top at 999. For example, ending on floor 230 shows 769F!!!.
		label_Remain_Stage.text = string.Format ("{0}F!!!", 999 - Now_Data.me.stage_LV);
		label_Remain_Stage_word.gameObject.SetActive (true);
		label_Remain_Stage.gameObject.SetActive (true);
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Remain_Stage.gameObject.transform.position);			
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.3f);
		
		Rank_BTN.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		SoundManager.me.Counting ();

		for (int i = 0; i < 10; i++) {
			Gold_for_recoding += Now_Data.me.get_Coin * 0.1f;
			label_final_Gold.text = string.Format ("{0:N0}", Gold_for_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_final_Gold.gameObject.transform.position);			
		SoundManager.me.Counting_Fin ();

		if (Now_Data.me.Bonus_From1F) {
			Bonus_1F.SetActive (true);
		}
		if (PlayerData.Best_Gold < Now_Data.me.get_Coin) {
			Best_Gold.SetActive (true);
			PlayerData.Best_Gold = Now_Data.me.get_Coin;
		}
		yield return new WaitForSeconds (0.3f);
		SoundManager.me.Counting ();

		for (int i = 0; i < 10; i++) {
			Hunting_for_recoding += Now_Data.me.total_Kill * 0.1f;
			label_Hunting_Score.text = string.Format ("{0:N0}", Hunting_for_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		SoundManager.me.Counting_Fin ();
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Hunting_Score.gameObject.transform.position);			
		yield return new WaitForSeconds (0.1f);
		if (PlayerData.Best_Kill < Now_Data.me.total_Kill) {
			Best_Kill.SetActive (true);
			PlayerData.Best_Kill = Now_Data.me.total_Kill;
		}
		yield return new WaitForSeconds (0.3f);
		// The result bonus is a twentieth of the run's coins plus one per kill. For example, 2000
		// coins and 150 kills give 100 + 150 = 250.
		Now_Data.me.Bonus_Coin = (Now_Data.me.get_Coin / 20) + (Now_Data.me.total_Kill);
		
		SoundManager.me.Counting ();

		for (int i = 0; i < 10; i++) {
			Bonus_Coin_for_recoding += Now_Data.me.Bonus_Coin * 0.1f;
			label_BonusGold.text = string.Format ("{0:N0}", Bonus_Coin_for_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		SoundManager.me.Counting_Fin ();	
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_BonusGold.transform.position);		
		yield return new WaitForSeconds (0.2f);
		
		// Banks coins and crystals into the saved totals and then zeroes get_Coin, so GoToVill or
		// GoToLobby afterwards adds nothing more.
		PlayerData.All_Get_Gold += Now_Data.me.get_Coin;
		PlayerData.Now_Gold += Now_Data.me.get_Coin;
		PlayerData.Now_Crystal += Now_Data.me.Get_Crystal;
		
		PlayerData.GoldBonus1F = false;
		
		PlayerData.Save_Fight ();
		
		Now_Data.me.get_Coin = 0;

		// Only for players with no purchases, and only when the next play count is even. Every
		// sixth shows the event panel instead of an ad. After a count of 5 the check uses 6 and
		// shows the panel, after 3 it uses 4 and shows an ad, and after 4 it uses 5 and shows
		// nothing.
		if (PlayerData.InApp_count == 0 && (PlayerData.All_Play_Count + 1) % 2 == 0)
		{
			if ((PlayerData.All_Play_Count + 1) % 6 == 0)
			{
				SoundManager.me.Click_2();
				panel_Event_B.SetActive(true);
			}
			else
			{
				Debug.Log("Show AD");
				UM_Ad.me.Post_AD();
			}
		}

		yield return new WaitForSeconds(0.2f);
		
		SoundManager.me.GetCoins ();
		End_Button_01.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		SoundManager.me.GetCoins ();
		End_Button_02.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		
		// Enables the result buttons only once every tally is shown.
		GS = GameState.End_Possible;
		StopCoroutine ("Result");
	}
	
	public void GoToEvent_B ()
	{
		SoundManager.me.Click_2();
		panel_Event_B.SetActive(false);
		
		// Opens the store page for the running platform. Either way the choice is recorded as 1
		// and saved.
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.towergame");
				break;
			case RuntimePlatform.IPhonePlayer:
				Application.OpenURL("https://itunes.apple.com/app/example-tower-game/id000000000");
				break;
		}
		PlayerData.Event_B = 1;
		PlayerData.Save();
	}
	
	public void Cancel_Event_B ()
	{
		// Declining records 0 and saves.
		PlayerData.Event_B = 0;
		panel_Event_B.SetActive(false);
		PlayerData.Save();
	}
	
	public void AllSlimeDie ()
	{
		// Only active pooled slimes are removed. Inactive ones are left untouched.
		for (int i = 0; i < Now_Data.me.Slimes.Length; i++) {
			if (Now_Data.me.Slimes [i].gameObject.active) {
				Now_Data.me.Slimes [i].Remove ();
			}
		}
	}
	
	// 게임이끝나면 모든 미사일이 사라지게함.
	public void AllMisile_Remove()
	{
		// Every pooled projectile of the six kinds is deactivated, active or not.
		for (int i = 0; i < Now_Data.me.Misile_A.Length; i++) {
			Now_Data.me.Misile_A [i].SetActive (false);
		}
		for (int i = 0; i < Now_Data.me.Misile_B.Length; i++) {
			Now_Data.me.Misile_B [i].SetActive (false);
		}
		for (int i = 0; i < Now_Data.me.Misile_C.Length; i++) {
			Now_Data.me.Misile_C [i].SetActive (false);
		}
		for (int i = 0; i < Now_Data.me.Misile_D.Length; i++) {
			Now_Data.me.Misile_D [i].SetActive (false);
		}
		for (int i = 0; i < Now_Data.me.Misile_E.Length; i++) {
			Now_Data.me.Misile_E [i].SetActive (false);
		}
		for (int i = 0; i < Now_Data.me.Misile_F.Length; i++) {
			Now_Data.me.Misile_F [i].SetActive (false);
		}
	}
	
	public void AllSlimeChange ()
	{
		// Called when time runs out. Each active slime starts its crazy transformation coroutine.
		for (int i = 0; i < Now_Data.me.Slimes.Length; i++) {
			if (Now_Data.me.Slimes [i].gameObject.active) {
				Now_Data.me.Slimes [i].StartCoroutine ("ChangeToCrazy");
			}
		}
	}
	
	public void Clear ()
	{
		// Runs achievement checks and stops spawning first. It then clears MP, skill readiness,
		// enemies, projectiles and charging, so nothing carries into the next floor.
		Archiments_Check ();
		SoundManager.me.Clear ();
		
		Stages [Now_Data.me.stage_LV].End ();
		
		
		TimeOver_Panel.SetActive (false);
		Need_Time.SetActive(false);
		Player.me.Follow_Target_Slime = null;
		Now_Data.me.mp = 0;
		for(int i = 0; i < Player_Magician.me.skill_Buttons.Length;i++)
		{
			Player_Magician.me.skill_Buttons[i].ManaEnough = false;
			Player_Magician.me.skill_Buttons[i].MP_Slider.sliderValue = 0;
		}
		AllSlimeDie ();
		AllMisile_Remove ();
		
		Player_Magician.me.Charging = false;
		Player_Magician.me.Charging_Particle.SetActive (false);
		
		// Without an after-floor event this goes straight to the clear sequence. Otherwise it
		// freezes in Event and shows that floor's after-event panel.
		if(EventStage_After == false)
		{
			GS = GameState.End;
			mp_Label.text = "STAGE CLEAR!";
			StartCoroutine ("StageClear");
		}
		else
		{
				Debug.Log("끝나고 이벤트 타이밍.");
				GS = GameState.Event;
				Event_After_Panel[EventNumber].SetActive(true);
				Player_Magician.me.animator.SetBool ("Idle", true);
				
				me.Player_hp_Slider.gameObject.SetActive (false);
				me.Magician_hp_Slider.gameObject.SetActive (false);
				
				Time.timeScale = PlayerData.GameSpeed;
			
		}
	}
	
	public void Archiments_Check()
	{
		
		// Reports an achievement only on floors 100 to 900 in steps of 100, and on 999.
		if (Now_Data.me.stage_LV == 100) {
			UM_GameService.me.ReportArchievement ("100F");
		} else if (Now_Data.me.stage_LV == 200) {
			UM_GameService.me.ReportArchievement ("200F");
		} else if (Now_Data.me.stage_LV == 300) {
			UM_GameService.me.ReportArchievement ("300F");
		} else if (Now_Data.me.stage_LV == 400) {
			UM_GameService.me.ReportArchievement ("400F");
		} else if (Now_Data.me.stage_LV == 500) {
			UM_GameService.me.ReportArchievement ("500F");
		} else if (Now_Data.me.stage_LV == 600) {
			UM_GameService.me.ReportArchievement ("600F");
		} else if (Now_Data.me.stage_LV == 700) {
			UM_GameService.me.ReportArchievement ("700F");
		} else if (Now_Data.me.stage_LV == 800) {
			UM_GameService.me.ReportArchievement ("800F");
		} else if (Now_Data.me.stage_LV == 900) {
			UM_GameService.me.ReportArchievement ("900F");
		}else if (Now_Data.me.stage_LV == 999) {
			UM_GameService.me.ReportArchievement ("999F");
		}
	}
	
	public IEnumerator StageClear ()
	{
		if (Event_After_Panel[EventNumber] != null) {
			Event_After_Panel [EventNumber].SetActive (false);
		}
		
		// ClearSetting calls End on Stages[stage_LV], so it must run before stage_LV is increased
		// below.
		ClearSetting ();
		
		// Adds one coin per kill to the floor bonus. A bonus of 50 with 12 kills becomes 62, which
		// CoinGet later adds to the run and the floor's gold.
		Bonus_Gold_ThisStage += kill_Slime_ThisStage;
		Clear_Data_Update();
		

		panel_Clear.SetActive (false);
		panel_Clear.SetActive (true);
		
		// Moves each Ground up one slot: the old floor goes to y 12 and deactivates on completion,
		// the cleared floor to 6, the next floor to 0 in view, and the one after that is shown and
		// brought to -6.
		iTween.MoveTo (Stages [Now_Data.me.stage_LV - 1].gameObject, iTween.Hash ("y", 12, "z", -4, "easetype", easeType, "time", TransitionTime, "islocal", true, "oncomplete", "Deactive"));
		iTween.MoveTo (Stages [Now_Data.me.stage_LV].gameObject, iTween.Hash ("y", 6, "z", -2, "easetype", easeType, "time", TransitionTime, "islocal", true));
		iTween.MoveTo (Stages [Now_Data.me.stage_LV + 1].gameObject, iTween.Hash ("y", 0, "z", 0, "easetype", easeType, "time", TransitionTime, "islocal", true));
		Stages [Now_Data.me.stage_LV + 2].gameObject.SetActive (true);
		iTween.MoveTo (Stages [Now_Data.me.stage_LV + 2].gameObject, iTween.Hash ("y", -6, "z", 2, "easetype", easeType, "time", TransitionTime, "islocal", true));
		
		
		// Moves both backgrounds up 15, matching the 15 units per floor used in Start.
		iTween.MoveBy (Background [0], iTween.Hash ("y", 15, "easetype", easeType, "time", TransitionTime, "islocal", true));
		iTween.MoveBy (Background [1], iTween.Hash ("y", 15, "easetype", easeType, "time", TransitionTime, "islocal", true));
		
		iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInSine", "time", 1.5f));
		iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInSine", "time", 1.5f));
		yield return new WaitForSeconds (1);
		
		// Called again after each step so the panel picks up the gold added by CoinGet.
		Clear_Data_Update();
		
		CoinGet (Bonus_Gold_ThisStage);
		yield return new WaitForSeconds (0.5f);

		
		Clear_Data_Update();
		
		iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", 1.5f));
		iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", 0f, "y", 0f, "easetype", "easeInOutSine", "time", 1.5f));
		yield return new WaitForSeconds (1.5f);

		Clear_Data_Update();
		
		Player.me.Clear_Particle.SetActive (false);
		Player.me.animator.SetTrigger ("Falling");
		Player_Magician.me.Clear_Particle.SetActive (false);
		Player_Magician.me.animator.SetTrigger ("Falling");
		
		
		
		// Once the upper background passes 2000, it wraps to -985 and the slots swap, so the two
		// pieces keep covering the view.
		if (Background [0].transform.position.y >= 2000) {
			Background [0].transform.position = new Vector3 (0, -985, 0);
			
			Background [2] = Background [0];
			Background [0] = Background [1];
			Background [1] = Background [2];
		}
		
		// Increases the floor and derives the monster tier from it: floors 1 to 100 give 0, and
		// 101 gives 1.
		Now_Data.me.stage_LV++;
		Now_Data.me.Monster_Lv = (Now_Data.me.stage_LV - 1) / 100;
		
		


		PlayerData.CurrentStage = Now_Data.me.stage_LV;
		
		// A new best floor is saved and reported as it is reached, not only on game over.
		if (Now_Data.me.stage_LV > PlayerData.Best_Stage) {
			
			PlayerData.Best_Stage = Now_Data.me.stage_LV;
			PlayerPrefs.SetInt ("Best_Stage", PlayerData.Best_Stage);
			PlayerData.Save_Fight ();
			
			UM_GameService.me.ReportScore (PlayerData.Best_Stage);
			
			UM_Notifications.me.End_Noti();
		}
		
		// Starts the next floor, which returns control to the Event, boss or Ready flow.
		StageSetting ();
	}
	
	public void Clear_Data_Update ()
	{
		Clear_playtime.text = string.Format ("{0:N1} sec", playtime_ThisStage);
		Clear_kill_Slime.text = string.Format ("{0:N0}", kill_Slime_ThisStage);
		Clear_Get_Crystal.text = string.Format ("{0:N0}", Get_Crystal_ThisStage);
		Clear_Get_Gold.text = string.Format ("{0:N0}", Get_Gold_ThisStage);
		Clear_Bonus_Gold.text = string.Format ("+{0:N0}", Bonus_Gold_ThisStage);
	}
	
	public void Boss_Tip_Clear ()
	{
		SoundManager.me.Click_2 ();
		// Dismisses the boss pop-up and shows the start panel.
		Boss_Panel.gameObject.SetActive (false);
		panel_Start.SetActive (true);
	}
	
	public void Event_Clear ()
	{
		// Continues the floor after a pre-floor event. Boss floors go to boss intro, or to the
		// crazy-player intro when SpecialStage is set. Other floors wait in Ready.
		Event_Panel [EventNumber].SetActive (false);
		
		Player.me.Malpung.SetActive(false);
		Player_Magician.me.Malpung.SetActive(false);
		
		if (BossStage) {
			
			if (SpecialStage) {
				StartCoroutine ("Crazy_Player_Setting");
			} else {
				StartCoroutine ("Boss_Setting");
			}
			
		} else {
			GS = GameState.Ready;
			panel_Start.SetActive (true);
			SoundManager.me.PlayBGM_Play ();
		}
	}
	
	
	public IEnumerator Boss_Setting ()
	{
		// Holds GS in Event for the whole intro and hides the HP bars. It then starts the Ground's
		// boss spawn, which runs in parallel.
		Time.timeScale = PlayerData.GameSpeed;
		GS = GameState.Event;

		Player_Magician.me.animator.SetBool ("Idle", true);
		Warning_Panel.SetActive (false);
		Warning_Panel.SetActive (true);
		
		me.Player_hp_Slider.gameObject.SetActive (false);
		me.Magician_hp_Slider.gameObject.SetActive (false);
		
		SoundManager.me.PlayBGM_Danger ();
		
		Stages [Now_Data.me.stage_LV].StartCoroutine ("Boss_Making");

		yield return new WaitForSeconds (1);
		
		iTween.ShakePosition (Player.me.MainCamera.gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.40f));
		
		SoundManager.me.Explosion ();
		
		// Takes the previous slot of the boss pool, wrapping to the last slot when the counter is
		// 0, so both characters face that boss.
		int Boss_N = Now_Data.me.Boss_Slimes_Number - 1;
		if (Boss_N < 0) {
			Boss_N = Now_Data.me.Boss_Slimes.Length - 1;
		}
		
		Player.me.LookatTarget (Now_Data.me.Boss_Slimes [Boss_N].gameObject.transform);
		Player.me.Malpung_Exmark.SetActive (false);
		Player.me.Malpung_Exmark.SetActive (true);
		Player.me.animator.SetTrigger ("Jump");
		
		
		Player_Magician.me.LookatTarget (Now_Data.me.Boss_Slimes [Boss_N].gameObject.transform);
		Player_Magician.me.Malpung_Exmark.SetActive (false);
		Player_Magician.me.Malpung_Exmark.SetActive (true);
		Player_Magician.me.animator.SetTrigger ("Jump");
		
		
		yield return new WaitForSeconds (0.2f);
		
		Player.me.animator.SetTrigger ("Falling");
		Player_Magician.me.animator.SetTrigger ("Falling");
		
		
		yield return new WaitForSeconds (1);
		
		Boss_Panel.Data_Update ();
		Boss_Panel.gameObject.SetActive (true);
		
		// In auto play the pop-up closes itself after 5 s unless the state has already left Event.
		if (Now_Data.me.Auto) {
			yield return new WaitForSeconds (5);
			if (GS == GameState.Event) {
				Boss_Tip_Clear ();
			}
		}
		
		
		SoundManager.me.Click ();
	}
	
	public IEnumerator Crazy_Player_Setting ()
	{
		Time.timeScale = PlayerData.GameSpeed;
		GS = GameState.Event;

		Player_Magician.me.animator.SetBool ("Idle", true);
		Warning_Panel.SetActive (false);
		Warning_Panel.SetActive (true);
		
		me.Player_hp_Slider.gameObject.SetActive (false);
		me.Magician_hp_Slider.gameObject.SetActive (false);
		
		SoundManager.me.PlayBGM_Danger ();
		
		// Only floors 111, 666 and 999 load crazy-player data, with ids 100, 101 and 102. Other
		// floors show the pop-up with whatever it already holds.
		if (Now_Data.me.stage_LV == 111) {
			Boss_Panel.Data_Update_Crazy (100);
		} else if (Now_Data.me.stage_LV == 666) {
			Boss_Panel.Data_Update_Crazy (101);
		} else if (Now_Data.me.stage_LV == 999) {
			Boss_Panel.Data_Update_Crazy (102);
		}
		
		
		
		
		yield return new WaitForSeconds (1);
		
		iTween.ShakePosition (Player.me.MainCamera.gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.40f));
		
		SoundManager.me.Explosion ();
		
		Boss_Panel.gameObject.SetActive (true);
		
		
		SoundManager.me.Click ();
	}
	
	
	
	public IEnumerator LastStageClear ()
	{
		// Starts a 95-floor scroll as a backdrop, then the last-clear panel and the lifetime
		// tallies. About 10 s later it fades and loads the ending scene.
		ClearSetting ();
		
		StartCoroutine ("Stage_Up", 95);
		
		
		Clear_Data_Update();
		yield return new WaitForSeconds (1);
		panel_LastClear.SetActive (true);
		
		yield return new WaitForSeconds (1);
		
		StartCoroutine ("Final_Result");
		
		yield return new WaitForSeconds(6.5f);
		
		black_Screen.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		
		Application.LoadLevel ("Final_Ending");
	}
	
	public IEnumerator Stage_Down (int number)
	{
		// Step times grow with a quadratic ramp: step i lasts 0.1 + 0.1*i(i+1)/(2*number) s,
		// capped at 1. For 10 steps this runs from 0.1 to 0.55 s. The characters drift for
		// TransitionTime*number*10 = number seconds.
		TransitionTime = 0.1f;
		float Value = 0.1f / number;
		
		ClearSetting ();
		
		int Random_Move = Random.Range (0, 2);
		
		if (Random_Move == 0) {
			iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 0f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
			iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", Random.Range (0f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
		} else {
			iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (0f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
			iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 0f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
		}
		yield return new WaitForEndOfFrame ();
		
		for (int i = 0; i < number; i++) {
			
			TransitionTime = TransitionTime + (i * Value);
			
			if (TransitionTime > 1) {
				TransitionTime = 1;
			}
			
			// Moves each Ground up a slot and the backgrounds to the next floor's height. When the
			// upper background passes 2000, the lower one is first repositioned above and the
			// slots swap.
			iTween.MoveTo (Stages [Now_Data.me.stage_LV - 1].gameObject, iTween.Hash ("y", 12, "z", -4, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV].gameObject, iTween.Hash ("y", 6, "z", -2, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV + 1].gameObject, iTween.Hash ("y", 0, "z", 0, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV + 2].gameObject, iTween.Hash ("y", -6, "z", 2, "easetype", "linear", "time", TransitionTime, "islocal", true));
			
			if (Background [0].transform.position.y >= 2000) {
				Background [0].transform.position = new Vector3 (0, Background [1].transform.position.y - 1500, 0);
				
				Background [2] = Background [0];
				Background [0] = Background [1];
				Background [1] = Background [2];
				
				iTween.Stop (Background [0]);
				iTween.Stop (Background [1]);
				iTween.MoveTo (Background [0], iTween.Hash ("y", ((Now_Data.me.stage_LV + 1) % 100) * 15, "easetype", "linear", "time", TransitionTime, "islocal", true));
				iTween.MoveTo (Background [1], iTween.Hash ("y", ((Now_Data.me.stage_LV + 1) % 100) * 15 - 1500, "easetype", "linear", "time", TransitionTime, "islocal", true));
			} else {
				iTween.MoveTo (Background [0], iTween.Hash ("y", ((Now_Data.me.stage_LV + 1) % 100) * 15, "easetype", "linear", "time", TransitionTime, "islocal", true));
				iTween.MoveTo (Background [1], iTween.Hash ("y", ((Now_Data.me.stage_LV + 1) % 100) * 15 - 1500, "easetype", "linear", "time", TransitionTime, "islocal", true));
			}
			
			yield return new WaitForSeconds (TransitionTime);
			// Deactivates the floor that left the view before advancing stage_LV, so the index
			// still refers to that floor.
			Stages [Now_Data.me.stage_LV - 1].Deactive ();
			
			Now_Data.me.stage_LV++;
			
			Now_Data.me.Monster_Lv = (Now_Data.me.stage_LV - 1) / 100;
			
			// Stops at floor 296, the upper end of the demo range, even if steps remain.
			if(Now_Data.me.stage_LV>295)
			{
				Now_Data.me.stage_LV = 296;
				Debug.Log("Stage - "+Now_Data.me.stage_LV);
				break;
			}
		}
		
		iTween.Stop(Player.me.gameObject);
		iTween.Stop(Player_Magician.me.gameObject);
		
		Player.me.Clear_Particle.SetActive (false);
		Player.me.animator.SetTrigger ("Falling");
		Player_Magician.me.Clear_Particle.SetActive (false);
		Player_Magician.me.animator.SetTrigger ("Falling");
		
		iTween.ShakePosition (Player.me.MainCamera.gameObject, iTween.Hash ("x", 0.3f, "y", 0.3f, "time", 0.30f));
		
		SoundManager.me.Explosion ();
		
		yield return new WaitForSeconds (1);
		
		// After landing it spawns enemies on the new floor. Five seconds later it chains the next
		// scroll: random 8 to 34 floors back up, or with Endding set, up 10 from 296, otherwise
		// down 10 more.
		GS = GameState.Play;
		
		GameData.Stage_slime_Setting ();
		Stages [Now_Data.me.stage_LV].Making_Start ();
		
		yield return new WaitForSeconds (5);
		if (Endding == false) {
			StartCoroutine ("Stage_Up", Random.Range (8, 35));
		} else if (Now_Data.me.stage_LV == 296) {
			StartCoroutine ("Stage_Up", 10);
		} else {
			StartCoroutine ("Stage_Down", 10);
		}
	}
	
	public IEnumerator Stage_Up (int number)
	{
		// Mirror of Stage_Down with the same step-time ramp: Grounds move down a slot and stage_LV
		// decreases each step.
		TransitionTime = 0.1f;
		float Value = 0.1f / number;
		
		ClearSetting ();
		
		int Random_Move = Random.Range (0, 2);
		
		if (Random_Move == 0) {
			iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 0f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
			iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", Random.Range (0f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
		} else {
			iTween.MoveTo (Player.me.gameObject, iTween.Hash ("x", Random.Range (0f, 3.2f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
			iTween.MoveTo (Player_Magician.me.gameObject, iTween.Hash ("x", Random.Range (-3.2f, 0f), "y", Random.Range (-1.8f, 2f), "easetype", "easeInOutSine", "time", (TransitionTime * number) * 10));
		}
		
		
		for (int i = 0; i < number; i++) {
			
			TransitionTime = TransitionTime + (i * Value);
			
			
			if (TransitionTime > 1) {
				TransitionTime = 1;
			}
			
			// Clears the Ground two floors above before the shift, since it leaves the set of
			// four.
			Stages [Now_Data.me.stage_LV + 2].Deactive_Up ();
			iTween.MoveTo (Stages [Now_Data.me.stage_LV - 2].gameObject, iTween.Hash ("y", 6, "z", -2, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV - 1].gameObject, iTween.Hash ("y", 0, "z", 0, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV].gameObject, iTween.Hash ("y", -6, "z", 2, "easetype", "linear", "time", TransitionTime, "islocal", true));
			iTween.MoveTo (Stages [Now_Data.me.stage_LV + 1].gameObject, iTween.Hash ("y", -12, "z", 4, "easetype", "linear", "time", TransitionTime, "islocal", true));
			
			
			// When the upper background drops to 750 or below, the lower one is stacked 1500 above
			// it and the slots swap before the new tweens start.
			if (Background [0].transform.position.y <= 750) {
				iTween.Stop (Background [0]);
				iTween.Stop (Background [1]);
				Background [1].transform.position = new Vector3 (0, Background [0].transform.position.y + 1500, 0);
				Background [2] = Background [0];
				Background [0] = Background [1];
				Background [1] = Background [2];
				
				iTween.MoveTo (Background [0], iTween.Hash ("y", ((Now_Data.me.stage_LV - 1) % 100) * 15 + 1500, "easetype", "linear", "time", TransitionTime, "islocal", true));
				iTween.MoveTo (Background [1], iTween.Hash ("y", ((Now_Data.me.stage_LV - 1) % 100) * 15, "easetype", "linear", "time", TransitionTime, "islocal", true));
			} else {
				iTween.MoveTo (Background [0], iTween.Hash ("y", ((Now_Data.me.stage_LV - 1) % 100) * 15 + 1500, "easetype", "linear", "time", TransitionTime, "islocal", true));
				iTween.MoveTo (Background [1], iTween.Hash ("y", ((Now_Data.me.stage_LV - 1) % 100) * 15, "easetype", "linear", "time", TransitionTime, "islocal", true));
			}
			
			yield return new WaitForSeconds (TransitionTime);
			
			Now_Data.me.stage_LV--;
			
			Now_Data.me.Monster_Lv = (Now_Data.me.stage_LV - 1) / 100;
			
			// Stops at floor 204, the lower end of the demo range, and recomputes the monster tier
			// for the clamped floor.
			if (Now_Data.me.stage_LV < 205) {
				Now_Data.me.stage_LV = 204;
				Now_Data.me.Monster_Lv = (Now_Data.me.stage_LV - 1) / 100;
				Debug.Log ("Stage - " + Now_Data.me.stage_LV);
				break;
			}
		}

		Player.me.Clear_Particle.SetActive (false);
		Player.me.animator.SetTrigger ("Falling");
		Player_Magician.me.Clear_Particle.SetActive (false);
		Player_Magician.me.animator.SetTrigger ("Falling");
		
		iTween.Stop (Player.me.gameObject);
		iTween.Stop (Player_Magician.me.gameObject);
		
		iTween.ShakePosition (Player.me.MainCamera.gameObject, iTween.Hash ("x", 0.3f, "y", 0.3f, "time", 0.30f));
		SoundManager.me.Explosion ();
		
		yield return new WaitForSeconds (1);
		
		GS = GameState.Play;
		
		GameData.Stage_slime_Setting ();
		Stages [Now_Data.me.stage_LV].Making_Start ();
		
		yield return new WaitForSeconds (5);
		
		// Chains the opposite scroll, so the two coroutines keep alternating for as long as the
		// scene runs.
		if (Endding == false) {
			StartCoroutine ("Stage_Down", Random.Range (8, 35));
		} else if (Now_Data.me.stage_LV == 204) {
			StartCoroutine ("Stage_Down", 10);
		} else {
			StartCoroutine ("Stage_Up", 10);
		}
	}
	
	public IEnumerator Demo_Move (float Wait_Time)
	{
		// The first scroll matches the starting floor: prologue and title start at 204 and can
		// only go down 2, other demos start at 294 and go up 6. The cover screen is hidden 2.5 s
		// later.
		yield return new WaitForSeconds (Wait_Time);
		Debug.Log ("TestData Get");
		if (Proluoge || Title) {
			StartCoroutine ("Stage_Down", 2);
		} else {
			StartCoroutine ("Stage_Up", 6);
		}
		yield return new WaitForSeconds (2.5f);
		
		if(First_Screen != null)
		{
			First_Screen.SetActive(false);
		}
	}
	
	public void ClearSetting ()
	{
		Player.me.Malpung.SetActive(false);
		Player_Magician.me.Malpung.SetActive(false);
		
		
		// Unity objects test false when unassigned or destroyed, so a missing panel is skipped.
		if(Event_After_Panel[EventNumber])
		{Event_After_Panel [EventNumber].SetActive (false);}
		
		Player.me.Follow_Target_Slime = null;
		
		SoundManager.me.Clear ();
		
		Joystick.me.All_Stop ();
		
		Player.me.PS = PlayerState.Normal;
		// Resets both characters, stops any joystick input and restarts their clear particles. It
		// then removes enemies and projectiles and ends the current Ground, which is why callers
		// run it before changing stage_LV.
		Player.me.animator.SetTrigger ("Jump");
		Player.me.animator.SetBool ("Move", false);
		Player.me.Clear_Particle.SetActive (false);
		Player.me.Clear_Particle.SetActive (true);
		Player.me.Shield_Particle.SetActive (false);
		Joystick.me.MoveEnd ();
		
		
		
		Player_Magician.me.PS = PlayerState.Normal;
		Player_Magician.me.animator.SetBool ("Event", false);
		Player_Magician.me.animator.SetBool ("Idle", false);
		Player_Magician.me.animator.SetTrigger ("Jump");
		Player_Magician.me.animator.SetBool ("Move", false);
		Player_Magician.me.Clear_Particle.SetActive (false);
		Player_Magician.me.Clear_Particle.SetActive (true);
		Player_Magician.me.Shield_Particle.SetActive (false);
		Player_Magician.me.Charging = false;
		Player_Magician.me.Charging_Particle.SetActive (false);
		AllSlimeDie ();
		
		AllMisile_Remove ();
		
		Stages [Now_Data.me.stage_LV].End ();
	}
	
	public IEnumerator GoToLobby ()
	{
		SoundManager.me.Click_2 ();
		
		// Banks the coins into current gold only, without the lifetime total, then saves and
		// zeroes them so they cannot be banked twice.
		PlayerData.Now_Gold += Now_Data.me.get_Coin;
		coin_Label.text = "Get!!";
		PlayerData.Save ();
		Now_Data.me.get_Coin = 0;
		
		black_Screen.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		// A first play loads MainPlay instead of the lobby and records that the first play has
		// happened.
		if (PlayerData.FirstPlay > 0) {
			Application.LoadLevel ("Lobby");
		} else {
			PlayerData.FirstPlay = 1;
			PlayerData.Save_Fight ();
			Application.LoadLevel ("MainPlay");
		}
	}
	
	public void Go_To_Community ()
	{
		// Plays the click sound and opens the community page in the browser.
		SoundManager.me.Click_2 ();
		Application.OpenURL ("https://community.example/towergame");
	}
	
	public IEnumerator Final_Result ()
	{
		yield return new WaitForSeconds (0.1f);
		SoundManager.me.Counting ();
		for (int i = 0; i < 10; i++) {
			// Tallies lifetime totals with the same tenth-per-step count-up. This first label
			// shows the total play count.
			Last_Playtime_recoding += PlayerData.All_Play_Count * 0.1f;
			Last_Playtime_Label.text = string.Format ("{0:N0}", Last_Playtime_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Last_Playtime_Label.gameObject.transform.position);
		
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.me.Counting ();
		for (int i = 0; i < 10; i++) {
			Last_Hunting_for_recoding += PlayerData.All_Kill * 0.1f;
			Last_Hunting_Label.text = string.Format ("{0:N0}", Last_Hunting_for_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Last_Hunting_Label.gameObject.transform.position);
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.me.Counting ();
		for (int i = 0; i < 10; i++) {
			Last_Boss_recoding += PlayerData.All_Boss_Kill * 0.1f;
			Last_Boss_Label.text = string.Format ("{0:N0}", Last_Boss_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Last_Boss_Label.gameObject.transform.position);
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.me.Counting ();
		for (int i = 0; i < 10; i++) {
			Last_DMG_recoding += PlayerData.All_DMG * 0.1f;
			Last_DMG_Label.text = string.Format ("{0:N0}", Last_DMG_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Last_DMG_Label.gameObject.transform.position);
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.me.Counting ();
		for (int i = 0; i < 10; i++) {
			Last_Coin_for_recoding += PlayerData.All_Get_Gold * 0.1f;
			Last_Coin_Label.text = string.Format ("{0:N0}", Last_Coin_for_recoding);
			yield return new WaitForSeconds (0.05f);
		}
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Last_Coin_Label.gameObject.transform.position);
		SoundManager.me.Counting_Fin ();
		yield return new WaitForSeconds (0.5f);
		// Counts one more completed ending and saves it.
		PlayerData.Endding++;
		PlayerData.Save ();
	}
}

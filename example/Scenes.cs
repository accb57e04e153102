// The scenes of the game, built as the editor would lay them out: every object the scripts reference,
// named after the field that refers to it, wired before Awake. Art is a blank placeholder.
using UnityEngine;
using static Build;

public static class Scenes
{
	/// <summary>
	/// Maps each scene name to its builder: two names build the title, and every Play scene except
	/// MainPlay is a demo.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["00_Dalnenia_Title"] = () => Play(true, title: true);
		Engine.Scenes["Title"] = () => Play(true, title: true);
		Engine.Scenes["Prolouge"] = () => Play(true, prologue: true);
		Engine.Scenes["Final_Ending"] = () => Play(true, ending: true);
		Engine.Scenes["MainPlay"] = () => Play(false);
		Engine.Scenes["Play_Loading"] = Loading;
		Engine.Scenes["Lobby"] = Lobby;
		Engine.Scenes["Simple_Ctrl"] = Rig;
	}

	static void Loading()
	{
		// SceneName is set before Fill builds the rest; Fill leaves GameObject fields inactive, so
		// Loading_Sprite gets its sprite and is switched on by hand, while Loading_Images is
		// disabled.
		Loading l = Add<Loading>("Loading");
		l.SceneName = "MainPlay";
		Fill(l);
		l.Loading_Images.enabled = false;
		l.Loading_Sprite.AddComponent<UISprite>();
		l.Loading_Sprite.SetActive(true);
	}

	/// <summary>
	/// The Now_Data of the scene built last; Lobby and Events read its pools, so World must run
	/// before them.
	/// </summary>
	static Now_Data data;

	// The objects both the lobby and the floors hold: game data with its pools, sound, cameras and the two characters.
	static void World(out Player player, out Player_Magician wizard)
	{
		data = Add<Now_Data>("Now_Data");
		Transform pools = data.transform;
		// One controller per entry of GameData.slime and 12 for bosses, each named by its index.
		data.Slime_animators = Many(GameData.slime.Length, i => new RuntimeAnimatorController { name = "Slime_" + i });
		data.Boss_Slime_animators = Many(12, i => new RuntimeAnimatorController { name = "Boss_Slime_" + i });
		data.Block = new GameObject[0];
		// 30 slimes and 5 bosses wait inactive under Now_Data; the three crazy players sit at the
		// root, named after floors 111, 666 and 999 and numbered 100 to 102 as their Slime_Number.
		data.Slimes = Many(30, i => Monster("Slimes_" + i, pools));
		data.Boss_Slimes = Many(5, i => Monster("Boss_Slimes_" + i, pools, true));
		int[] special = { 111, 666, 999 };
		data.Crazy_Players = Many(3, i => Monster("Crazy_Player_" + special[i], null, true, 100 + i));
		string[] misileTags = { "Misile", "Bomb", "Lazer", "Misile", "Misile", "Misile", "Misile" };
		// Seven pools of 10 shots, Misile_A to Misile_G; from the tag table, B is tagged Bomb, C
		// is tagged Lazer and the rest Misile, each with a body without gravity.
		GameObject[][] misiles = Many(7, k => Pool("Misile_" + (char)('A' + k), 10, pools, g => { g.AddComponent<Misile>(); Body(g, 0); }, misileTags[k]));
		data.Misile_A = misiles[0]; data.Misile_B = misiles[1]; data.Misile_C = misiles[2]; data.Misile_D = misiles[3];
		data.Misile_E = misiles[4]; data.Misile_F = misiles[5]; data.Misile_G = misiles[6];
		// Pickups fall under gravity 1 and carry their value in Coin.Gold: a coin 1, a gem 10, 30
		// or 50 by kind, a crystal 0.
		data.Coin = Pickups("Coin", 30, pools, "Coin", 1);
		data.Crystal = Pickups("Crystal", 5, pools, "Crystal", 0);
		data.Gem_A = Pickups("Gem_A", 10, pools, "Jam", 10);
		data.Gem_B = Pickups("Gem_B", 10, pools, "Jam", 30);
		data.Gem_C = Pickups("Gem_C", 10, pools, "Jam", 50);
		// Even potions (0, 2 and 4) are tagged Potion and odd ones M_Potion; each of the 7 items
		// carries its index as Item_Number.
		data.Potions = Many(6, i => Pickup("Potions_" + i, pools, i % 2 == 0 ? "Potion" : "M_Potion", 0));
		data.Items = Many(7, i => { GameObject g = Pickup("Items_" + i, pools, "Item", 0); g.GetComponent<Coin>().Item_Number = i; return g; });
		data.effect_Hitted = Effects("effect_Hitted", pools);
		data.effect_Die = Effects("effect_Die", pools);
		data.effect_Attack = Effects("effect_Attack", pools);
		data.effect_Upgrade = Pool("effect_Upgrade", 10, pools, g =>
		{
			g.AddComponent<Deativation>();
			g.AddComponent<Renderer>().sharedMaterial = new Material();
			SetRenderQueue q = g.AddComponent<SetRenderQueue>();
			q.queue = 3100; q.queues = new int[0];	// shown over NGUI's panels
		});
		data.effect_Change = Effects("effect_Change", pools);
		data.effect_Ice = Effects("effect_Ice", pools);
		data.effect_Ice_End = Effects("effect_Ice_End", pools);
		data.effect_Confuse = Effects("effect_Confuse", pools);
		data.effect_Blink = Effects("effect_Blink", pools);
		data.effect_Casting = Effects("effect_Casting", pools);
		data.effect_Buff_End = Effects("effect_Buff_End", pools);
		data.effect_FireBall_Get = Pool("effect_FireBall_Get", 5, pools, g => { g.AddComponent<Deativation>(); Body(g, 0); }, "Explosion");
		data.mp_Particle = Pool("mp_Particle", 20, pools, g => g.AddComponent<GettingEffect>());
		data.effect_FireBall = Pool("effect_FireBall", 5, pools, g => g.AddComponent<FireBall>());
		// Fill runs last, so it builds only the fields of Now_Data that are still unset.
		Fill(data);

		SoundManager sound = Add<SoundManager>("SoundManager");
		// The audio sources are set by hand because Make does not build AudioSource; Fill then
		// makes each clip, including the slots of the skill and slime_Attack arrays.
		sound.SE = Add<AudioSource>("SE", sound.transform);
		sound.BGM = Add<AudioSource>("BGM", sound.transform);
		Fill(sound);

		// Tagged MainCamera, the camera Lobby reaches through Camera.main; the UI camera sits
		// apart at y 100 and holds the mp_Target point that both characters share.
		Camera main = Add<Camera>("MainCamera", null, true, "MainCamera");
		main.transform.position = new Vector3(0, 0, -10);
		Camera ui = Add<Camera>("UI_Camera");
		ui.transform.position = new Vector3(0, 100, 0);
		Transform gauge = Obj("mp_Target", ui.transform).At(0, 5.5f, 0).transform;

		// Each character gets a body without gravity, an animator child and both cameras before
		// Fill; the swordsman starts at x 1.5 and the wizard at x -1.5.
		player = Add<Player>("Player", null, true, "Player");
		Body(player.gameObject, 0);
		player.transform.position = new Vector3(1.5f, 0, 0);
		player.animator = Add<Animator>("Player_Animator", player.transform);
		player.MainCamera = main; player.UI_Camera = ui; player.mp_Target = gauge;
		// Sized to three so that Fill puts an inactive child in each slot.
		player.Skill_Get_Effect = new GameObject[3]; player.Skill_Fin_Effect = new GameObject[3];
		// target_Slime and Follow_Target_Slime are kept out of Fill and stay unset.
		Fill(player, "target_Slime", "Follow_Target_Slime");

		wizard = Add<Player_Magician>("Player_Magician", null, true, "Magician");
		Body(wizard.gameObject, 0);
		wizard.transform.position = new Vector3(-1.5f, 0, 0);
		wizard.animator = Add<Animator>("Player_Magician_Animator", wizard.transform);
		wizard.MainCamera = main; wizard.UI_Camera = ui; wizard.mp_Target = gauge;
		// Empty here; Play replaces it with four buttons.
		wizard.skill_Buttons = new Skill_Button_Play[0];
		wizard.Blizzard_EF = new GameObject[3];
		Fill(wizard, "Target_Slime");
		// Pairs of object name and tag: each effect Fill made under the wizard, such as
		// Blizzard_EF_0 from slot 0 of Blizzard_EF, is found by name, retagged and given a body.
		string[] skillTags = { "Firewall_EF", "FireWall", "FrostNova_EF", "Force", "Blizzard_EF_0", "Blizzard", "Blizzard_EF_1", "Blizzard", "Blizzard_EF_2", "Blizzard" };
		for (int i = 0; i < skillTags.Length; i += 2)
		{
			GameObject fx = Find(skillTags[i]);
			fx.tag = skillTags[i + 1];
			Body(fx, 0);
		}

		// Monster keeps Swordman and Wizard out of Fill; they are set here once the characters
		// exist.
		foreach (Enemy e in data.Slimes) Aim(e, player, wizard);
		foreach (Enemy e in data.Boss_Slimes) Aim(e, player, wizard);
		foreach (Enemy e in data.Crazy_Players) Aim(e, player, wizard);
		// Every pickup's Coin gets the swordsman as its Target.
		foreach (GameObject[] pool in new[] { data.Coin, data.Crystal, data.Gem_A, data.Gem_B, data.Gem_C, data.Potions, data.Items })
			foreach (GameObject g in pool) g.GetComponent<Coin>().Target = player.transform;
	}

	static void Aim(Enemy e, Player p, Player_Magician w) { e.Swordman = p.transform; e.Wizard = w.transform; }

	static void Body(GameObject g, float gravity)
	{
		// Gravity is 0 for characters, monsters, shots and skill effects, and 1 for pickups and
		// the Rig hero.
		g.AddComponent<Rigidbody2D>().gravityScale = gravity;
		g.AddComponent<Collider2D>();
	}

	static GameObject[] Pool(string name, int count, Transform parent, System.Action<GameObject> make, string tag = null)
	{
		// Each object is named name_i, made inactive and tagged before make adds its components.
		return Many(count, i => { GameObject g = Obj(name + "_" + i, parent, false, tag); make(g); return g; });
	}

	static GameObject[] Effects(string name, Transform parent)
	{
		// Ten inactive effects, each with a Deativation.
		return Pool(name, 10, parent, g => g.AddComponent<Deativation>());
	}

	static GameObject Pickup(string name, Transform parent, string tag, int gold)
	{
		GameObject g = Obj(name, parent, false, tag);
		Body(g, 1);
		g.AddComponent<Coin>().Gold = gold;
		return g;
	}

	static GameObject[] Pickups(string name, int count, Transform parent, string tag, int gold)
	{
		return Many(count, i => Pickup(name + "_" + i, parent, tag, gold));
	}

	// An enemy as its prefab has it: body, animator child relaying the clip events, hp widgets, effects, shot point.
	static Enemy Monster(string name, Transform parent, bool boss = false, int number = -1)
	{
		// Inactive, tagged Monster, on layer 11, with a body without gravity.
		GameObject g = Obj(name, parent, false, "Monster");
		g.layer = 11;
		Body(g, 0);
		Enemy e = g.AddComponent<Enemy>();
		e.boss = boss;
		e.animator = Add<Animator>(name + "_Animator", g.transform);
		// The Enemy_Sprite on the animator child points back at its enemy.
		e.animator.gameObject.AddComponent<Enemy_Sprite>().enemy = e;
		e.Shot_Point = Obj("Shot_Point", g.transform).At(0.3f, 0.3f).transform;
		// A number of 0 or more marks a crazy player, which sets swordman, follow and
		// Slime_Number; plain slimes pass -1 and keep their defaults.
		if (number >= 0) { e.swordman = true; e.follow = true; e.Slime_Number = number; }
		return Fill(e, "Swordman", "Wizard");
	}

	static void Lobby()
	{
		Player player; Player_Magician wizard;
		World(out player, out wizard);
		// Lobby_Camera goes on the tagged main camera from World, with the swordsman as Target and
		// a Distance of 10 units back.
		Lobby_Camera cam = Camera.main.gameObject.AddComponent<Lobby_Camera>();
		cam.Target = player.transform;
		cam.Distance = new Vector3(0, 0, -10);

		Lobby_Manager m = Add<Lobby_Manager>("Lobby_Manager");
		Transform ui = m.transform;
		m.Players = new[] { player.gameObject, wizard.gameObject };
		// Two of each upgrade popup, level label and slider; the slider arrays are only sized, and
		// Fill fills them with sliders such as Power_Lv_Slider_0.
		m.popup_PowerUpgrade = Many(2, i => Status("Power_Upgrade_pop_" + i, ui));
		m.popup_HpUpgrade = Many(2, i => Status("HP_Upgrade_pop_" + i, ui));
		m.popup_CriticUpgrade = Many(2, i => Status("Critic_Upgrade_pop_" + i, ui));
		m.label_Power_LV = Many(2, i => Label("label_Power_LV_" + i, ui));
		m.label_Hp_LV = Many(2, i => Label("label_Hp_LV_" + i, ui));
		m.label_Critic_LV = Many(2, i => Label("label_Critic_LV_" + i, ui));
		m.Power_Lv_Slider = new UISlider[2]; m.Hp_Lv_Slider = new UISlider[2]; m.Critic_Lv_Slider = new UISlider[2];
		// Twelve inactive skill popups and twelve skill buttons carry SkillNumber 0 to 11.
		m.Skill_Popup = Many(12, i => { Popup_Skill p = Add<Popup_Skill>("Popup_Skill_" + i, ui, false); p.SkillNumber = i; return Fill(p); });
		m.skill_button = Many(12, i => { Skill_Button b = Add<Skill_Button>("Skill_Button_" + i, ui); b.SkillNumber = i; return Fill(b); });
		// Each of the 10 item popups holds its own inactive Buy_Fin, which its buy button shares;
		// that button's Price and Count are kept out of Fill.
		m.item_Popup = Many(10, i =>
		{
			Item_Popup p = Add<Item_Popup>("Item_Popup_" + i, ui, false);
			p.Buy_Fin = Obj("Buy_Fin", p.transform, false);
			p.item_Button = Add<Item_Button>("Item_Buy_" + i, p.transform);
			p.item_Button.Item_Number = i;
			p.item_Button.Buy_Fin = p.Buy_Fin;
			Fill(p.item_Button, "Price", "Count");
			return p;
		});
		// The ten item buttons are numbered 0 to 9 and have Popup_OR_Buy set; the four select
		// buttons take slots 0 to 3.
		m.item_Button = Many(10, i => { Item_Button b = Add<Item_Button>("Item_Button_" + i, ui); b.Item_Number = i; b.Popup_OR_Buy = true; return Fill(b); });
		m.skill_select_button = Many(4, i => { Skill_Select_Button b = Add<Skill_Select_Button>("Skill_Select_Button_" + i, ui); b.slot_Number = i; return Fill(b); });
		m.popup_NewSkill = Fill(Add<Popup_NewSkill>("popup_NewSkill", ui, false));
		m.panel_Info = Fill(Add<Popup_Info>("panel_Info", ui, false)).gameObject;
		m.panel_Gold_Recharge = Obj("panel_Gold_Recharge", ui, false);
		m.panel_Crystal_Recharge = Obj("panel_Crystal_Recharge", ui, false);
		// Six offers per panel: InApp_Gold_1 to 6 carry numbers 1 to 6 with Gold_OR_Cash true, and
		// InApp_Cash_0 to 5 carry numbers 0 to 5 with it false.
		for (int i = 0; i < 6; i++)
		{
			Offer("InApp_Gold_" + (i + 1), m.panel_Gold_Recharge.transform, i + 1, true);
			Offer("InApp_Cash_" + i, m.panel_Crystal_Recharge.transform, i, false);
		}
		m.Basic_UI = Obj("Basic_UI", ui);
		// Ready_UI starts at x 1000, far to the side of Basic_UI.
		m.Ready_UI = Obj("Ready_UI", ui).At(1000, 0);
		// Tutorial_panel is empty, so Fill adds nothing to it.
		m.Tutorial_panel = new GameObject[0];
		Fill(m);
		// Pickups lying in the lobby.
		for (int i = 0; i < 3; i++) data.Coin[i].SetActive(true);
		data.Crystal[0].SetActive(true);
	}

	// An upgrade popup: its price sits in a box that the max level hides.
	static Popup_Status Status(string name, Transform parent)
	{
		Popup_Status p = Add<Popup_Status>(name, parent, false);
		p.price_Text = Label("price_Text", Obj("price_Box", p.transform).transform);
		return Fill(p);
	}

	static void Offer(string name, Transform parent, int number, bool gold)
	{
		InApp_Button b = Add<InApp_Button>(name, parent);
		b.Item_Number = number;
		b.Gold_OR_Cash = gold;
		Fill(b);
	}

	static void Play(bool demo, bool title = false, bool prologue = false, bool ending = false)
	{
		Player player; Player_Magician wizard;
		World(out player, out wizard);
		if (!demo)
		{
			// Only the played scene gets a Camera_Move with the swordsman as Target; demos have
			// none.
			Camera_Move follow = Add<Camera_Move>("Camera_Move");
			follow.transform.position = new Vector3(0, 0, -10);
			follow.Target = player.transform;
		}
		// A box collider 8 wide and 5 high, tagged Ctrlzone, centred at (0, 0.5, 1).
		Obj("Ctrlzone", null, true, "Ctrlzone").At(0, 0.5f, 1).AddComponent<BoxCollider>().size = new Vector3(8, 5, 1);

		Transform ui = Obj("UI").transform;
		PlayManager m = Add<PlayManager>("PlayManager", ui);
		m.Demo = demo; m.Title = title; m.Proluoge = prologue; m.Endding = ending;
		m.Player_OBJ = player; m.Wizard_OBJ = wizard;
		m.joystick = Obj("joystick", ui);
		m.skill_button = Obj("skill_button", ui);
		m.potion_button = Obj("potion_button", ui);
		// 1004 stage slots, of which only the first four get floors and the rest stay null; floor
		// i sits at y 6 - 6i and z 2i - 2, so Ground_2 is at y -6, z 2.
		m.Stages = new Ground[1004];
		for (int i = 0; i < 4; i++) m.Stages[i] = Floor("Ground_" + i, 6 - 6 * i, 2 * i - 2);
		m.Background = Many(3, i => Obj("Background_" + i));
		// These arrays are sized for Fill or for the game: 7 item effects, 3 potion images, 7 buff
		// entries and 3 skill entries.
		m.Item_Get_Effect = new GameObject[7]; m.Item_Fin_Effect = new GameObject[7];
		m.Potion_image = new GameObject[3];
		m.Buff_Time = new float[7]; m.Buff_Checker = new bool[7];
		m.Skill_Time = new float[3]; m.Skill_Checker = new bool[3];
		Popup_Start start = Add<Popup_Start>("panel_Start", ui, false);
		// Fill puts objects in the four countdown slots before the panel is stored.
		start.CountDown = new GameObject[4];
		m.panel_Start = Fill(start).gameObject;
		m.Boss_Panel = Fill(Add<Popup_Boss>("Boss_Panel", ui, false));
		// Lobby_Icon exists only on the title, and First_Screen only in demos.
		if (title) m.Lobby_Icon = Add<Animator>("Lobby_Icon", ui);
		if (demo) m.First_Screen = Obj("First_Screen", ui);
		// 23 slots, one per story event; Events fills them, and they are kept out of Fill so that
		// slots with no script stay null.
		m.Event_Panel = new GameObject[23];
		m.Event_After_Panel = new GameObject[23];
		Events(m, ui);
		// Crazy_Player_A and Crazy_Player_B stay unset by Fill.
		Fill(m, "Crazy_Player_A", "Crazy_Player_B", "Event_Panel", "Event_After_Panel");

		Joystick stick = Add<Joystick>("Joystick", m.joystick.transform);
		// The stick sits at z -20 under the Joystick.
		stick.stick = Obj("stick", stick.transform).At(0, 0, -20);
		Add<Controller>("Controller", m.skill_button.transform).easeType = iTween.EaseType.easeInOutBack;
		// Four play skill buttons replace the empty array World set; each gets its slot number and
		// an mpcost_text label inside an mpcost_Box.
		wizard.skill_Buttons = Many(4, i => { Skill_Button_Play b = Add<Skill_Button_Play>("Skill_Button_Play_" + i, m.skill_button.transform); b.slot_Number = i; b.mpcost_text = Label("mpcost_text", Obj("mpcost_Box", b.transform).transform); return Fill(b); });

		Event_Talk_Window talk = Add<Event_Talk_Window>("Event_Talk_Window", ui);
		talk.Main_Window = Obj("Main_Window", talk.transform, false);
		talk.speaker_name = Label("speaker_name", talk.Main_Window.transform).GetComponent<UILocalize>();
		talk.wording = Label("wording", talk.Main_Window.transform).GetComponent<UILocalize>();
		// Both buttons start inactive and, with no target, send Event_Next or Event_Before to
		// their own object when clicked; the window also keeps each one as a GameObject.
		talk.Target_Event = Button("button_next", talk.transform, "Event_Next");
		talk.Target_Event_B = Button("button_before", talk.transform, "Event_Before");
		talk.button_next = talk.Target_Event.gameObject;
		talk.button_before = talk.Target_Event_B.gameObject;
		// speaker_Animator stays unset.
		Fill(talk, "speaker_Animator");
	}

	static UIButtonMessage Button(string name, Transform parent, string function)
	{
		// Buttons start inactive, with target left null.
		UIButtonMessage b = Add<UIButtonMessage>(name, parent, false);
		b.functionName = function;
		return b;
	}

	// A hero moved by the arrows over a ground that falls under him, and a camera that follows his x; the game does not load it.
	static void Rig()
	{
		// The hero has gravity 1, speed 3 and jump power 300; the ground is on layer 8, one unit
		// below; the camera's Camera_Follow has X and Stabilize set.
		Simple_Ctrl hero = Add<Simple_Ctrl>("Hero", null, true, "Player");
		Body(hero.gameObject, 1);
		hero.Move_Speed = 3; hero.Jump_Power = 300;
		GameObject ground = Obj("Ground").At(0, -1);
		ground.layer = 8;
		ground.AddComponent<Collider2D>();
		ground.AddComponent<UISprite>();
		ground.AddComponent<Ground_Dummy>();
		Camera_Follow cam = Add<Camera>("MainCamera", null, true, "MainCamera").gameObject.AddComponent<Camera_Follow>();
		cam.transform.position = new Vector3(0, 0, -10);
		cam.FollowObj = hero.gameObject; cam.X = true; cam.Stabilize = true;
	}

	// A floor: 16 spawn points on a 4 x 4 grid, 10 backgrounds, the last floor's stone.
	static Ground Floor(string name, float y, float z)
	{
		Ground g = Add<Ground>(name);
		g.transform.position = new Vector3(0, y, z);
		// Spawn points sit at x -3, -1, 1 or 3 by i % 4 and at y -1.5, -0.3, 0.9 or 2.1 by i / 4,
		// local to the floor: point 5 is at (-1, -0.3).
		g.Monster_Regen = Many(16, i => Obj("Monster_Regen_" + i, g.transform).At(-3 + 2 * (i % 4), -1.5f + 1.2f * (i / 4)).transform);
		g.BG_Type = Many(10, i => Obj("BG_Type_" + i, g.transform, false));
		// Seven slime types, all 0.
		g.SlimeType = new int[7];
		return Fill(g);
	}

	// The 23 story events of GameData.EventStage, each a short placeholder script: speakers, actions, the
	// panel shown at each step and the event method sent there. The text is the localization key.
	static void Events(PlayManager m, Transform ui)
	{
		Speaker S = Speaker.Swordman, W = Speaker.Wizard, B = Speaker.Both;
		Event_Action N = Event_Action.None, J = Event_Action.Jump;
		for (int i = 0; i < 23; i++)
		{
			// Each row of EventStage gives the event's floor and its flag.
			int floor = GameData.EventStage[i, 0], flag = GameData.EventStage[i, 1];
			bool special = floor == 111 || floor == 666 || floor == 999;
			// The second-step method of ordinary events is Auto_Setting for event 1, MoveToTarget
			// for 3, CameraShake for 5 and LookAtEachOther for the rest; only event 3 shows a
			// panel, the inactive Event_Target_3.
			string method = i == 1 ? "Auto_Setting" : i == 3 ? "MoveToTarget" : i == 5 ? "CameraShake" : "LookAtEachOther";
			GameObject panel = i == 3 ? Obj("Event_Target_3", ui, false).At(0, 1, 0.5f) : null;
			// Floors 111, 666 and 999 always get an opening script, with their crazy player (index
			// 0, 1 or 2) as the second step's panel; an ordinary event gets one unless its flag is
			// 2, and gets no after script when its flag is 0.
			if (special)
			{
				GameObject crazy = data.Crazy_Players[floor == 111 ? 0 : floor == 666 ? 1 : 2].gameObject;
				m.Event_Panel[i] = Story("Popup_Event_" + i, ui, i, false, new[] { W, S, B }, new[] { N, Event_Action.JumpJump, Event_Action.Hurt },
					new[] { null, crazy, null }, new[] { "", "LookAtTarget", "CameraShake" });
			}
			else if (flag != 2)
				m.Event_Panel[i] = Story("Popup_Event_" + i, ui, i, false, new[] { S, W, B }, new[] { N, J, N }, new[] { null, panel, null }, new[] { "", method, "" });
			if (flag == 0) continue;
			// Ordinary events end with Gold_Get_300, and floors 111 and 999 with CurePlayer.
			string after = special ? (floor == 666 ? "Cure_Fake" : "CurePlayer") : "Gold_Get_300";
			// On 666F the first cure fails and the second takes the crazy swordman away.
			m.Event_After_Panel[i] = Story("Popup_Event_After_" + i, ui, i, true, new[] { W, S, B }, new[] { N, J, N }, new GameObject[3], new[] { "", after, floor == 666 ? "CurePlayer" : "" });
		}
	}

	static GameObject Story(string name, Transform parent, int number, bool after, Speaker[] speakers, Event_Action[] actions, GameObject[] panels, string[] methods)
	{
		// Popups start inactive and are not filled; the four arrays run in step, so index k
		// describes step k.
		Popup_Event e = Add<Popup_Event>(name, parent, false);
		e.event_Number = number;
		e.After_Event = after;
		e.event_Speaker = speakers;
		e.event_Action = actions;
		e.event_Panel = panels;
		e.event_Method = methods;
		return e.gameObject;
	}
}

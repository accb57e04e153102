/*
 * Exercises combat on a floor in play: attacks by the swordman and by monsters, damage rules,
 * monster stats from GameData, monsters that split or explode, missiles, skills, pickups, timed
 * buffs and potions. Play loads a floor, waits until play and empties the monster pool; Spawn
 * wakes pooled monsters of a chosen type at a point; NoCritical fixes the critical inputs, so each
 * test decides its own monsters and odds. Fights are driven by sending collision and trigger
 * messages or by calling Attack directly, then checked against Now_Data, PlayerData and the
 * labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Fighting, then the rules: damage, monster stats, twin and bomb, missiles, buffs, potions.
public class FightTests : GameTest
{
	// A floor in play whose ground spawns nothing more, so each test places its own monsters.
	static void Play(int stage = 3)
	{
		Saved(stage);
		Load("MainPlay");
		// Waiting 2.6 s takes the floor past its opening into play, the same wait the boss tests
		// use after the tip.
		Run(2.6f);
		// After End(), every pooled slime is switched off and the index is set back to 0, so the
		// first Spawn uses Slimes[0].
		PlayManager.me.Stages[stage].End();
		foreach (Enemy e in Now_Data.me.Slimes) e.gameObject.SetActive(false);
		Now_Data.me.Slimes_Number = 0;
	}

	/// <summary>
	/// Takes the pool slot at Slimes_Number and sets its type before Make_OBJ wakes it, because a
	/// monster reads its stats from its type when it activates (see
	/// Monster_stats_come_from_type_and_level). Make_OBJ takes the index by ref, and tests use
	/// consecutive Spawn calls as separate monsters.
	/// </summary>
	static Enemy Spawn(int number, float x = 1.5f, float y = 0.5f)
	{
		Enemy e = Now_Data.me.Slimes[Now_Data.me.Slimes_Number];
		e.Slime_Number = number;
		Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, new Vector3(x, y, 0));
		return e;
	}

	/// <summary>
	/// With always, the critical chance is 200 and the skill bonus 0, the case Attack_damage calls
	/// critical and expects at 1.5 times; the default sets 0 and -200, under which hits land plain.
	/// </summary>
	static void NoCritical(bool always = false)
	{
		Now_Data.me.Player_Critic_Per = always ? 200 : 0;
		Now_Data.me.Skill_Value_B[10] = always ? 0 : -200;
	}

	/// <summary>
	/// A contact sets Fighting and the Attack_A trigger. Each Attack takes Player_attack_DMG and
	/// shows it as -N, and the loop repeats contact, attack and 0.35 s until death, which adds one
	/// kill to three counters and drops at least two coins; the body is gone 2.2 s later.
	/// </summary>
	[Fact]
	public void The_swordman_attacks_and_kills()
	{
		Play();
		NoCritical();
		Enemy slime = Spawn(0);
		Send("Player", "OnCollisionStay2D", slime.name);
		Assert.Equal(PlayerState.Fighting, Player.me.PS);
		Assert.Contains("Attack_A", Player.me.animator.Triggers);
		Send("Player", "Attack");
		Assert.Equal(slime.hp_Max - Now_Data.me.Player_attack_DMG, slime.hp);
		Assert.Equal("-" + Now_Data.me.Player_attack_DMG.ToString("N0"), slime.hp_Label.text);
		while (slime.ES != EnemyState.Die) { Send("Player", "OnCollisionStay2D", slime.name); Send("Player", "Attack"); Run(0.35f); }
		Assert.Equal(1, Now_Data.me.total_Kill);
		Assert.Equal(1, PlayManager.me.kill_Slime_ThisStage);
		Assert.Equal(1, PlayerData.All_Kill);
		Assert.True(Now_Data.me.Coin.Count(c => c.activeSelf) >= 2);
		Run(2.2f);
		Assert.False(slime.gameObject.activeSelf);
	}

	/// <summary>
	/// Hit sizes on a 100000-HP target: plain 1, critical 1.5 with its effect, type 16 skin 0.2,
	/// Attack_Double 2, CriticCritical 1.5 without the effect. For example, a hit of 50 leaves
	/// 99990 on type 16.
	/// </summary>
	[Theory]
	[InlineData("plain", 1f)]
	[InlineData("critical", 1.5f)]
	[InlineData("hardSkin", 0.2f)]
	[InlineData("double", 2f)]
	[InlineData("criticCritical", 1.5f)]
	public void Attack_damage_by_critical_skin_and_buffs(string kind, float times)
	{
		Play();
		NoCritical(kind == "critical");
		Enemy slime = Spawn(kind == "hardSkin" ? 16 : 0);
		slime.hp = slime.hp_Max = 100000;
		Now_Data.me.Attack_Double = kind == "double";
		Now_Data.me.CriticCritical = kind == "criticCritical";
		Player.me.Attack_Setting(slime.gameObject, 1f);
		Player.me.Attack();
		Assert.Equal(100000 - Now_Data.me.Player_attack_DMG * times, slime.hp, 2);
		Assert.Equal(kind == "critical", slime.Critical_Effect.activeSelf);
	}

	/// <summary>
	/// Hitting type 8 costs the swordman half of its DMG; e.g. a DMG of 30 costs 15. While
	/// Invinsible the hit costs nothing and the shield message shows.
	/// </summary>
	[Fact]
	public void A_fire_monster_burns_the_attacker_unless_invincible()
	{
		Play();
		NoCritical();
		Enemy slime = Spawn(8);
		float hp = Now_Data.me.Player_hp;
		Player.me.Attack_Setting(slime.gameObject, 1f);
		Player.me.Attack();
		Assert.Equal(hp - slime.DMG * 0.5f, Now_Data.me.Player_hp, 3);
		Now_Data.me.Invinsible = true;
		Player.me.Attack();
		Assert.Equal(hp - slime.DMG * 0.5f, Now_Data.me.Player_hp, 3);
		Assert.True(Player.me.Shield_Messege.activeSelf);
	}

	/// <summary>
	/// AutoPlay without Auto_Possible opens AutoNeed_panel. With it, auto targets the spawned slime
	/// and closes in; switching to the wizard pauses auto and moves control to 1, and switching
	/// back restores both.
	/// </summary>
	[Fact]
	public void Auto_play_needs_the_item_and_walks_to_a_monster()
	{
		Play();
		Send("PlayManager", "AutoPlay");
		Assert.True(Shown("AutoNeed_panel"));
		Send("PlayManager", "AutoNeed_Close");
		Now_Data.me.Auto_Possible = true;
		Enemy slime = Spawn(0, -3, 2);
		Send("PlayManager", "AutoPlay");
		Assert.True(Now_Data.me.Auto);
		Assert.Same(slime.transform, Player.me.Follow_Target_Slime);
		float before = Dist(Player.me.transform.position, slime.transform.position);
		Run(0.3f);
		Assert.True(Dist(Player.me.transform.position, slime.transform.position) < before);
		Send("PlayManager", "ChangePlayerToWizard");
		Assert.False(Now_Data.me.Auto);
		Assert.Equal(1, Joystick.me.PlayerNumber);
		Send("PlayManager", "ChangePlayerToSwordman");
		Assert.True(Now_Data.me.Auto);
		Assert.Equal(0, Joystick.me.PlayerNumber);
	}

	/// <summary>
	/// Three frames of 20-pixel drags to the right move the swordman right and turn him right.
	/// After ChangePlayer, a press at the screen point of (-3, 2) walks the wizard there within 1.5
	/// s, facing left.
	/// </summary>
	[Fact]
	public void The_joystick_and_a_press_on_the_control_zone_move_the_chosen_character()
	{
		Play();
		Vector3 start = Player.me.transform.position;
		Send("Joystick", "MoveStart");
		for (int i = 0; i < 3; i++) { Input.AddTouch(TouchPhase.Moved, 20, 0); Run(1f / 30); }
		Assert.True(Player.me.transform.position.x > start.x);
		Assert.Equal(CH_Direction.Right, Player.me.direction);
		Send("Joystick", "MoveEnd");

		Send("PlayManager", "ChangePlayer");
		Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(-3, 2, 0));
		Input.PressMouse(screen.x, screen.y);
		Run(1.5f);
		Assert.Equal(-3, Player_Magician.me.transform.position.x, 1);
		Assert.Equal(2, Player_Magician.me.transform.position.y, 1);
		Assert.Equal(CH_Direction.Left, Player_Magician.me.direction);
	}

	/// <summary>
	/// A stat is the table value plus level times the per-level step; e.g. HP 100, HP_per 20 and
	/// level 2 give 140. Bosses read Boss_slime and the boss animators, and an ordinary type past
	/// the end of Slime_animators takes the boss animator of the same number.
	/// </summary>
	[Theory]
	[InlineData(0, false, 2, 1)]
	[InlineData(5, false, 0, 1)]
	[InlineData(1, true, 1, 3)]
	public void Monster_stats_come_from_type_and_level(int number, bool boss, int level, int floor)
	{
		Play(floor);
		Now_Data.me.Monster_Lv = level;
		Enemy e = boss ? Now_Data.me.Boss_Slimes[0] : Now_Data.me.Slimes[0];
		e.Slime_Number = number;
		e.gameObject.SetActive(true);
		GameData.Slime s = boss ? GameData.Boss_slime[number] : GameData.slime[number];
		Assert.Equal(s.HP + level * s.HP_per, e.hp_Max);
		Assert.Equal(s.DMG + level * s.DMG_per, e.DMG);
		Assert.Equal(s.Arrow, e.arrow);
		Assert.Equal(s.Patrol, e.patrol);
		Assert.Equal(Now_Data.me.Slime_animators.Length > number && !boss ? Now_Data.me.Slime_animators[number] : Now_Data.me.Boss_Slime_animators[number], e.animator.runtimeAnimatorController);
	}

	/// <summary>
	/// On floor 111 the crazy swordman gets twice the swordman's max HP and his attack, the
	/// swordman is hidden, and SpecialStage is set.
	/// </summary>
	[Fact]
	public void The_crazy_swordman_takes_the_swordman_s_stats()
	{
		Play(111);
		Enemy crazy = Now_Data.me.Crazy_Players[1];
		crazy.gameObject.SetActive(true);
		Assert.Equal(Now_Data.me.Player_max_hp * 2, crazy.hp_Max);
		Assert.Equal(Now_Data.me.Player_attack_DMG, crazy.DMG);
		Assert.False(Player.me.gameObject.activeSelf);
		Assert.True(PlayManager.me.SpecialStage);
	}

	/// <summary>
	/// Type 12 dies into types 1 and 38, so slime_count rises by one net. Type 28 dies into a
	/// single Misile_B that does not move and carries half of its DMG.
	/// </summary>
	[Fact]
	public void A_twin_splits_in_two_and_a_bomb_explodes()
	{
		Play();
		int counted = PlayManager.me.Stages[3].slime_count;
		Enemy twin = Spawn(12);
		twin.StartCoroutine("Hurt", 100000f);
		Enemy[] born = Now_Data.me.Slimes.Where(s => s != twin && s.gameObject.activeSelf).ToArray();
		Assert.Equal(new[] { 1, 38 }, born.Select(s => s.Slime_Number).OrderBy(n => n).ToArray());
		Assert.Equal(counted + 1, PlayManager.me.Stages[3].slime_count);	// two born, one dead

		Enemy bomb = Spawn(28);
		bomb.StartCoroutine("Hurt", 100000f);
		Misile blast = Now_Data.me.Misile_B.Select(m => m.GetComponent<Misile>()).Single(m => m.gameObject.activeSelf);
		Assert.Equal(bomb.DMG * 0.5f, blast.DMG);
		Assert.Equal(0, blast.Speed);
	}

	/// <summary>
	/// A trigger with the wizard sets Fight, and the animator's Attack and Attack_Fin messages deal
	/// DMG and return the monster to Normal. Type 4 shoots Misile_A[0], which carries its DMG and
	/// closes on the wizard.
	/// </summary>
	[Fact]
	public void Monsters_attack_on_contact_and_shoot()
	{
		Play();
		Enemy slime = Spawn(0, -1, 0);
		float hp = Now_Data.me.Wizard_hp;
		Send(slime.name, "OnTriggerEnter2D", "Player_Magician");
		Assert.Equal(EnemyState.Fight, slime.ES);
		Send(slime.name + "_Animator", "Attack");
		Send(slime.name + "_Animator", "Attack_Fin");
		Assert.Equal(hp - slime.DMG, Now_Data.me.Wizard_hp);
		Assert.Equal(EnemyState.Normal, slime.ES);

		Enemy archer = Spawn(4, 3, 2);
		archer.Attack_Ready();
		archer.Attack();
		Misile arrow = Now_Data.me.Misile_A[0].GetComponent<Misile>();
		Assert.True(arrow.gameObject.activeSelf);
		Assert.Equal(archer.DMG, arrow.DMG);
		float before = Dist(arrow.transform.position, Player_Magician.me.transform.position);
		Run(0.5f);
		Assert.True(Dist(arrow.transform.position, Player_Magician.me.transform.position) < before);
	}

	/// <summary>
	/// Frost nova contact takes Skill_Value_A[3], half that on type 24, and leaves one entry in
	/// Physics2D.ignored. Iced for 1 s holds a monster until before 1.6 s, after which it follows
	/// again; Confusion for 1 s clears targetToWizard until about 2.1 s; ChangeToCrazy turns it
	/// into type 34 to 37 within 0.7 s.
	/// </summary>
	[Fact]
	public void Skills_touching_monsters_hurt_freeze_and_confuse()
	{
		Play();
		Enemy a = Spawn(0), ice = Spawn(24, -1, 1);
		a.hp = a.hp_Max = ice.hp = ice.hp_Max = 100000;
		Player_Magician.me.FrostNova_EF.SetActive(true);
		Send(a.name, "OnCollisionEnter2D", "FrostNova_EF");
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[3], a.hp, 2);
		Send(ice.name, "OnCollisionEnter2D", "FrostNova_EF");
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[3] * 0.5f, ice.hp, 2);
		Assert.Single(Physics2D.ignored);
		a.StartCoroutine("Iced", 1f);
		Assert.True(a.Ice && a.Ice_Effect.activeSelf);
		Run(1.6f);
		Assert.False(a.Ice);
		float frozenAt = Dist(a.transform.position, Player_Magician.me.transform.position);
		Run(0.5f);
		Assert.True(Dist(a.transform.position, Player_Magician.me.transform.position) < frozenAt);	// thawed, it follows again
		a.StartCoroutine("Confusion", 1f);
		Assert.False(a.targetToWizard);
		Run(2.1f);
		Assert.True(a.targetToWizard);
		a.StartCoroutine("ChangeToCrazy");
		Run(0.7f);
		Assert.InRange(a.Slime_Number, 34, 37);
	}

	/// <summary>
	/// Misile_A hurts by its DMG and is switched off; while Invinsible it leaves the wizard at full
	/// HP and lights his shield. Misile_B hurts but stays active.
	/// </summary>
	[Fact]
	public void A_missile_hurts_or_meets_the_shield()
	{
		Play();
		GameObject m = Now_Data.me.Misile_A[0];
		m.GetComponent<Misile>().DMG = 3;
		m.SetActive(true);
		float hp = Now_Data.me.Player_hp;
		Send("Player", "OnTriggerEnter2D", m.name);
		Assert.Equal(hp - 3, Now_Data.me.Player_hp);
		Assert.False(m.activeSelf);
		Now_Data.me.Invinsible = true;
		m.SetActive(true);
		Send("Player_Magician", "OnTriggerEnter2D", m.name);
		Assert.Equal(Now_Data.me.Wizard_max_hp, Now_Data.me.Wizard_hp);
		Assert.True(Player_Magician.me.Shield_Particle.activeSelf);
		Now_Data.me.Invinsible = false;
		GameObject bomb = Now_Data.me.Misile_B[0];
		bomb.GetComponent<Misile>().DMG = 2;
		bomb.SetActive(true);
		Send("Player_Magician", "OnTriggerEnter2D", bomb.name);
		Assert.Equal(Now_Data.me.Wizard_max_hp - 2, Now_Data.me.Wizard_hp);
		Assert.True(bomb.activeSelf);
	}

	/// <summary>
	/// Coin and gem B give 31 gold, with the label showing the last pickup, +30. A crystal adds one
	/// to PlayerData at once, potion 0 adds a healing potion, potion 1 lights the mana particle,
	/// and item 2 gives double attack for about 10 s and then shows its end effect.
	/// </summary>
	[Fact]
	public void Pickups_add_gold_crystals_potions_and_buffs()
	{
		Play();
		foreach (string p in new[] { "Coin_0", "Gem_B_0", "Crystal_0", "Potions_0", "Potions_1", "Items_2" }) Obj(p).SetActive(true);
		int crystals = PlayerData.Now_Crystal;
		Send("Coin_0", "OnTriggerEnter2D", "Player");
		Send("Gem_B_0", "OnTriggerEnter2D", "Player_Magician");
		Assert.Equal(31, Now_Data.me.get_Coin);
		Assert.Equal("+30", Text("Get_Coin_Label"));
		Send("Crystal_0", "OnTriggerEnter2D", "Player");
		Assert.Equal(crystals + 1, PlayerData.Now_Crystal);
		Assert.True(Shown("GetCrystal_Panel") || PlayManager.me.Get_Crystal_ThisStage == 1);
		Send("Potions_0", "OnTriggerEnter2D", "Player");
		Assert.Equal(1, Now_Data.me.HealingPotion_count);
		Send("Potions_1", "OnTriggerEnter2D", "Player");
		Assert.Contains(Now_Data.me.mp_Particle, p => p.activeSelf);
		Send("Items_2", "OnTriggerEnter2D", "Player");
		Assert.True(Now_Data.me.Attack_Double);
		Assert.False(Obj("Items_2").activeSelf);
		Run(10.2f);
		Assert.False(Now_Data.me.Attack_Double);
		Assert.True(PlayManager.me.Item_Fin_Effect[2].activeSelf);
	}

	/// <summary>
	/// Gravity is off, so only the magnet moves the gem: the distance halves within 0.55 s and the
	/// gem is picked up by 1.05 s.
	/// </summary>
	[Fact]
	public void With_the_magnet_a_dropped_gem_flies_to_the_player()
	{
		Play();
		Now_Data.me.Magnetic = true;
		GameObject gem = Now_Data.me.Gem_A[0];
		gem.transform.position = new Vector3(0, 0.5f, 0);
		gem.GetComponent<Rigidbody2D>().gravityScale = 0;
		gem.SetActive(true);
		float before = Dist(gem.transform.position, Player.me.transform.position);
		Run(0.55f);
		Assert.True(Dist(gem.transform.position, Player.me.transform.position) < before / 2);
		Run(0.5f);
		Assert.False(gem.activeSelf);
	}

	/// <summary>
	/// on reads the flag of the given item: 0 Infinity_mode, 1 Magnetic, 2 Attack_Double, 4
	/// Invinsible, 5 Fast. A buff lasts 10 s, or 20 with Item_Time_Buff, so it still holds at 9.5
	/// or 19.5 s and has ended a second later.
	/// </summary>
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	[InlineData(4, false)]
	[InlineData(5, true)]
	public void Each_item_buff_starts_and_ends_by_itself(int item, bool longer)
	{
		Play();
		Now_Data.me.Item_Time_Buff = longer;
		PlayManager.me.ItemGet(item);
		System.Func<bool> on = () => new[] { Now_Data.me.Infinity_mode, Now_Data.me.Magnetic, Now_Data.me.Attack_Double, false, Now_Data.me.Invinsible, Now_Data.me.Fast }[item];
		Assert.True(on());
		Assert.True(PlayManager.me.Item_Get_Effect[item].activeSelf);
		Run(longer ? 19.5f : 9.5f);
		Assert.True(on());
		Run(1);
		Assert.False(on());
	}

	/// <summary>
	/// With 0 potions, using one opens Need_Potion. Gains stop at 3, and each use heals both
	/// characters by 10% of their max HP, or 15% with Potion_Buff; e.g. a max of 200 from 1 HP
	/// gives 21, or 31 with the buff.
	/// </summary>
	[Fact]
	public void Potions_are_capped_at_three_and_heal_both()
	{
		Play();
		Now_Data.me.Player_hp = 1; Now_Data.me.Wizard_hp = 1;
		Send("PlayManager", "Potion_Using");
		Assert.True(Shown("Need_Potion"));
		for (int i = 0; i < 4; i++) PlayManager.me.Potion_Get();
		Assert.Equal(3, Now_Data.me.HealingPotion_count);
		Send("PlayManager", "Potion_Using");
		Assert.Equal(2, Now_Data.me.HealingPotion_count);
		Assert.False(PlayManager.me.Potion_image[2].activeSelf);
		Assert.Equal(1 + Now_Data.me.Player_max_hp * 0.1f, Now_Data.me.Player_hp, 3);
		Assert.Equal(1 + Now_Data.me.Wizard_max_hp * 0.1f, Now_Data.me.Wizard_hp, 3);
		Now_Data.me.Potion_Buff = true;
		Now_Data.me.Player_hp = 1;
		Send("PlayManager", "Potion_Using");
		Assert.Equal(1 + Now_Data.me.Player_max_hp * 0.15f, Now_Data.me.Player_hp, 3);
	}

	/// <summary>
	/// Five damage updates the HP label, the -5 label and the slider; 1000 damage kills the
	/// swordman, takes the wizard down with him and ends the game.
	/// </summary>
	[Fact]
	public void Hurt_shows_on_labels_and_a_death_takes_both()
	{
		Play();
		Player.me.Hurt(5);
		Run(0.1f);
		Assert.Equal((Now_Data.me.Player_max_hp - 5) + "/" + Now_Data.me.Player_max_hp, Text("P_hp_Label"));
		Assert.Equal("-5", Text("GetDMG_Label"));
		Assert.True(PlayManager.me.Player_hp_Slider.sliderValue < 1);
		Player.me.Hurt(1000);
		Assert.Equal(PlayerState.Death, Player.me.PS);
		Assert.Equal(PlayerState.Death, Player_Magician.me.PS);
		Assert.Contains("Die", Player_Magician.me.animator.Triggers);
		Assert.Equal(GameState.End, PlayManager.me.GS);
	}
}

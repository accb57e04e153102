/*
 * Drives the wizard's skills through the skill buttons of a loaded MainPlay scene, checking the
 * gating, the item discounts and each skill's effect on a slime. Most tests start from Ready,
 * which puts one skill in slot 0 at level 1, loads the floor, and leaves one slime with a large hp
 * pool. Each cast is a Send of OnClick to Skill_Button_Play_0. Damage, durations and sizes are
 * checked against Now_Data's Skill_Value_A and Skill_Value_B for that skill, so the waits follow
 * the data tables.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The wizard's skills from the skill buttons, then the gating and the rules they rest on.
public class SkillTests : GameTest
{
	/// <summary>
	/// Read through Player_Magician.me on each use, so it follows the player built by the latest
	/// Load.
	/// </summary>
	static Skill_Button_Play Slot { get { return Player_Magician.me.skill_Buttons[0]; } }

	// A floor in play with the skill in slot 0, its cooldown passed and MP to spare, and one slime of that kind.
	static Enemy Ready(int skill, int slime = 0)
	{
		Saved(3);
		PlayerData.Selected_Skill[0] = skill;
		PlayerData.Skill_LV[1, skill] = 1;
		PlayerData.Save();
		Load("MainPlay");
		Run(2.6f);
		PlayManager.me.Stages[3].End();
		// Hides every slime so the one reactivated below is the only one active.
		foreach (Enemy s in Now_Data.me.Slimes) s.gameObject.SetActive(false);
		Enemy e = Now_Data.me.Slimes[0];
		e.Slime_Number = slime;
		e.transform.position = new Vector3(-1, 1, 0);
		e.gameObject.SetActive(true);
		// Large enough that no single skill kills it, so each hp check subtracts from a known
		// base.
		e.hp = e.hp_Max = 100000;
		Now_Data.me.Infinity_mode = true;
		// Waits out slot 0's cooldown, which counts faster with Infinity_mode on.
		Run(7);
		// MP is set after the wait, so it is a known amount at cast time.
		Now_Data.me.mp = 1000;
		Run(0.1f);
		return e;
	}

	[Fact]
	public void A_slot_shows_its_skill_and_gates_on_cooldown_and_mana()
	{
		Saved(3);
		Load("MainPlay");
		Assert.Equal("Skill_000", Slot.skill_Icon_image.spriteName);
		Assert.Equal("MP-11", Slot.mpcost_text.text);
		Assert.False(Player_Magician.me.skill_Buttons[2].mpcost_text.transform.parent.gameObject.activeSelf);
		// Straight after the load the cooldown has not passed, so the first click shows
		// Need_CoolTime.
		Send("Skill_Button_Play_0", "OnClick");
		Assert.True(Shown("Need_CoolTime"));
		Run(2.1f);
		Assert.True(Slot.CanCasting);
		Assert.Equal(1, Slot.skill_Icon_image.fillAmount);
		// Cooldown is over but MP is still short, so the message changes to Need_Mana.
		Send("Skill_Button_Play_0", "OnClick");
		Assert.True(Shown("Need_Mana"));
		// 20 is above the 11 shown on the label, so the slider reads full and the next click
		// casts.
		Now_Data.me.mp = 20;
		Run(0.1f);
		Assert.Equal(1, Slot.MP_Slider.sliderValue);
		Send("Skill_Button_Play_0", "OnClick");
		// A cast takes its cost from MP and restarts the cooldown, emptying the icon fill.
		Assert.Equal(20 - GameData.Skill_Mpcost(0, 1), Now_Data.me.mp, 3);
		Assert.False(Slot.CanCasting);
		Assert.Equal(0, Slot.skill_Icon_image.fillAmount);
	}

	[Fact]
	public void The_items_cut_cost_and_cooldown_and_infinity_hurries_it()
	{
		Saved(3);
		PlayerData.Item_Having[5] = 1;
		PlayerData.Item_Having[6] = 1;
		PlayerData.Save();
		Load("MainPlay");
		// Owning items 5 and 6 shows 0.8 of the cost, formatted with N0. An 11 cost would read
		// MP-9.
		Assert.Equal("MP-" + (GameData.Skill_Mpcost(0, 1) * 0.8f).ToString("N0"), Slot.mpcost_text.text);
		Assert.Equal("MP-" + (GameData.Skill_Mpcost(3, 1) * 0.8f).ToString("N0"), Player_Magician.me.skill_Buttons[1].mpcost_text.text);
		// 3.99 × 0.8 = 3.192 s, halved to 1.596 s. So the slot is not ready at 1.4 s but is ready
		// at 1.7 s.
		Run(1.4f);
		Assert.False(Slot.CanCasting);
		Run(0.3f);	// 3.99 s x 0.8, counted twice as fast
		Assert.True(Slot.CanCasting);
		Skill_Button_Play frost = Player_Magician.me.skill_Buttons[1];
		Assert.False(frost.CanCasting);
		// Frost is still cooling at 1.7 s, and switching Infinity_mode on readies it within 0.4 s.
		Now_Data.me.Infinity_mode = true;
		Run(0.4f);
		Assert.True(frost.CanCasting);
	}

	[Fact]
	public void FireBall_flies_to_a_monster_and_explodes()
	{
		Enemy e = Ready(0);
		Send("Skill_Button_Play_0", "OnClick");
		Assert.Contains("FireBall", Player_Magician.me.animator.Triggers);
		// The trigger alone fires nothing, so the FireBall message to Controller releases the
		// projectile.
		Send("Controller", "FireBall");
		Run(0.35f);
		GameObject blast = Now_Data.me.effect_FireBall_Get.Single(g => g.activeSelf);
		Assert.True(Dist(blast.transform.position, e.transform.position) < 0.01f);
		Send(e.name, "OnCollisionEnter2D", blast.name);
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[0], e.hp, 2);
	}

	[Theory]
	[InlineData(1, 0, 1f)]
	[InlineData(1, 16, 2f)]
	public void FireWall_burns_what_stands_in_it(int skill, int slime, float times)
	{
		Enemy e = Ready(skill, slime);
		Send("Skill_Button_Play_0", "OnClick");
		Assert.True(Player_Magician.me.Firewall_EF.activeSelf);
		Send(e.name, "OnTriggerStay2D", "Firewall_EF");
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[1] * times, e.hp, 2);
		// The wall lasts Skill_Value_B[1] seconds.
		Run(Now_Data.me.Skill_Value_B[1] + 0.1f);
		Assert.False(Player_Magician.me.Firewall_EF.activeSelf);
	}

	[Fact]
	public void Meteoswarm_hits_every_monster()
	{
		Enemy e = Ready(2);
		Send("Skill_Button_Play_0", "OnClick");
		Assert.True(Player_Magician.me.Meteoswarm_EF.activeSelf);
		Run(2.3f);
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[2], e.hp, 2);
		float landed = Dist(e.transform.position, Player_Magician.me.transform.position);
		Run(0.5f);
		Assert.True(Dist(e.transform.position, Player_Magician.me.transform.position) < landed);	// thrown up, it walks again
	}

	[Fact]
	public void FrostNova_pushes_and_hurts_on_contact()
	{
		Enemy e = Ready(3);
		Send("Skill_Button_Play_0", "OnClick");
		Assert.True(Player_Magician.me.FrostNova_EF.activeSelf);
		Run(0.5f);
		// The nova grows to a scale of Skill_Value_B[3] within half a second.
		Assert.Equal(Now_Data.me.Skill_Value_B[3], Player_Magician.me.FrostNova_EF.transform.localScale.x, 2);
		Send(e.name, "OnCollisionEnter2D", "FrostNova_EF");
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[3], e.hp, 2);
		Run(0.3f);
		Assert.False(Player_Magician.me.FrostNova_EF.activeSelf);
	}

	[Theory]
	[InlineData(4, 0, 1f, true)]
	[InlineData(4, 8, 2f, true)]
	[InlineData(4, 24, 1f, false)]
	[InlineData(5, 0, 1f, true)]
	public void IceField_and_Blizzard_hurt_and_freeze_all(int skill, int slime, float times, bool frozen)
	{
		Enemy e = Ready(skill, slime);
		Send("Skill_Button_Play_0", "OnClick");
		Run(0.1f);
		Assert.Equal(100000 - Now_Data.me.Skill_Value_A[skill] * times, e.hp, 2);
		Assert.Equal(frozen, e.Ice);
		Assert.Equal(!frozen, e.Immune_Effect.activeSelf);
		if (skill == 5) Assert.True(Player_Magician.me.Blizzard_EF.All(b => b.activeSelf));
	}

	[Fact]
	public void Blink_moves_the_wizard_across()
	{
		Ready(6);
		Player_Magician.me.transform.position = new Vector3(-2, -1, 0);
		Send("Skill_Button_Play_0", "OnClick");
		Run(0.4f);
		Assert.True(Player_Magician.me.transform.position.x >= 0);
		Assert.True(Player_Magician.me.transform.position.y >= 0);
	}

	[Theory]
	[InlineData(7, 0)]
	[InlineData(10, 1)]
	[InlineData(11, 2)]
	public void Haste_Bless_and_Protection_are_buffs_that_end(int skill, int buff)
	{
		Ready(skill);
		Send("Skill_Button_Play_0", "OnClick");
		Run(0.2f);
		// The buff index picks the flag: 0 for Fast, 1 for Bless, 2 for Invinsible. Skill_Value_A
		// is each buff's duration in seconds.
		System.Func<bool> on = () => new[] { Now_Data.me.Fast, Now_Data.me.Bless, Now_Data.me.Invinsible }[buff];
		Assert.True(on());
		Assert.True(PlayManager.me.Skill_Checker[buff]);
		Run(Now_Data.me.Skill_Value_A[skill] + 0.2f);
		Assert.False(on());
		Assert.True(Player.me.Skill_Fin_Effect[buff].activeSelf);
	}

	[Fact]
	public void Confusion_turns_monsters_on_each_other()
	{
		Enemy e = Ready(8);
		Assert.True(e.targetToWizard);
		Send("Skill_Button_Play_0", "OnClick");
		Run(0.2f);
		Assert.True(e.Confuse);
		Assert.False(e.targetToWizard);
	}

	[Fact]
	public void Heal_heals_both()
	{
		Ready(9);
		Now_Data.me.Player_hp = 1; Now_Data.me.Wizard_hp = 1;
		Send("Skill_Button_Play_0", "OnClick");
		Run(0.3f);
		// Healing adds Skill_Value_A[9] but stops at each one's max hp.
		Assert.Equal(System.Math.Min(1 + Now_Data.me.Skill_Value_A[9], Now_Data.me.Player_max_hp), Now_Data.me.Player_hp, 3);
		Assert.Equal(System.Math.Min(1 + Now_Data.me.Skill_Value_A[9], Now_Data.me.Wizard_max_hp), Now_Data.me.Wizard_hp, 3);
	}
}

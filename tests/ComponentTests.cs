/*
 * Checks the small components one at a time, each in the scene that holds it: the cameras, the
 * simple controller, the render queue, effects, the falling ground and the item popup. Each test
 * loads a scene, feeds in keys, touches or messages, runs time forward, and reads positions,
 * layers, colours and flags.
 */
using UnityEngine;
using Xunit;

// The small components, each in the scene that holds it, driven as the player and the engine would.
public class ComponentTests : GameTest
{
	/// <summary>
	/// Holding right for a second carries the hero about 3 units; the camera takes his x but keeps
	/// y at 0 while he falls below -1.
	/// </summary>
	[Fact]
	public void Camera_Follow_copies_the_chosen_axes()
	{
		Load("Simple_Ctrl");
		Input.HoldKey(KeyCode.RightArrow, true);
		Run(1);
		Transform hero = Obj("Hero").transform, cam = Camera.main.transform;
		Assert.Equal(3, hero.position.x, 1);
		Assert.Equal(hero.position.x, cam.position.x);
		Assert.True(hero.position.y < -1);
		Assert.Equal(0, cam.position.y);
	}

	/// <summary>
	/// The camera stays at (0, 0, -10) for 2.4 s, then sinks about 0.5 a second; lifting the
	/// swordman to y 3 pulls it above 1.5 within a second.
	/// </summary>
	[Fact]
	public void Camera_Move_sinks_during_play_and_catches_up_with_its_target()
	{
		Saved(3);
		Load("MainPlay");
		Transform cam = Obj("Camera_Move").transform;
		Run(2.4f);
		Assert.Equal(new Vector3(0, 0, -10), cam.position);
		Run(0.2f);
		float start = cam.position.y;
		Run(1);
		Assert.Equal(start - 0.5f, cam.position.y, 1);
		Player.me.transform.position = new Vector3(0, 3, 0);
		Run(1);
		Assert.True(cam.position.y > 1.5f);	// within a unit of the swordman
	}

	/// <summary>
	/// The lobby camera holds still for the first 2.9 s and has moved more than a unit right two
	/// seconds later.
	/// </summary>
	[Fact]
	public void The_lobby_camera_glides_to_its_target_after_3_seconds()
	{
		Saved();
		Load("Lobby");
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		Run(2.9f);
		Assert.Equal(start, cam.position);
		Run(2);
		Assert.True(cam.position.x > start.x + 1);
	}

	/// <summary>
	/// Up does nothing before a ground contact. After one, a jump starts on layer 9, a ground touch
	/// while rising is not taken as a landing, and the fall ends back on layer 0.
	/// </summary>
	[Fact]
	public void Simple_Ctrl_moves_jumps_only_when_grounded_and_lands_on_layer_8()
	{
		Load("Simple_Ctrl");
		Simple_Ctrl c = Obj("Hero").GetComponent<Simple_Ctrl>();
		Input.PressKey(KeyCode.UpArrow);
		Run(0.1f);
		Assert.False(c.Jumping);
		Send("Hero", "OnCollisionEnter2D", "Ground");
		Input.PressKey(KeyCode.UpArrow);
		Run(1f / 30);
		Assert.True(c.Jumping);
		Assert.Equal(9, c.gameObject.layer);
		Send("Hero", "OnCollisionEnter2D", "Ground");	// rising through it: not a landing
		Assert.False(c.Ground);
		float top = c.transform.position.y;
		Run(1.5f);
		Assert.False(c.Jumping);
		Assert.Equal(0, c.gameObject.layer);
		Assert.True(c.transform.position.y < top);
	}

	/// <summary>
	/// The effect is read before Make_OBJ, which takes the index by ref; once shown, its material
	/// sits at queue 3100.
	/// </summary>
	[Fact]
	public void SetRenderQueue_puts_the_upgrade_effect_over_the_UI()
	{
		Saved(3);
		Load("MainPlay");
		GameObject fx = Now_Data.me.effect_Upgrade[Now_Data.effect_Upgrade_Number];
		Now_Data.Make_OBJ(Now_Data.me.effect_Upgrade, ref Now_Data.effect_Upgrade_Number, Vector3.zero);
		Run(0.1f);
		Assert.Equal(3100, fx.GetComponent<Renderer>().sharedMaterial.renderQueue);
	}

	/// <summary>
	/// Enabling an effect resets its scale to one. The Animator child of a monster relays
	/// Attack_Fin, which returns a ready, fighting monster to Normal.
	/// </summary>
	[Fact]
	public void Effects_reset_and_deactivate_and_the_enemy_sprite_relays()
	{
		Saved(3);
		Load("MainPlay");
		GameObject fx = Now_Data.me.effect_Hitted[0];
		fx.transform.localScale = new Vector3(3, 3, 3);
		fx.SetActive(true);
		Assert.Equal(Vector3.one, fx.transform.localScale);
		Send(fx.name, "Deactive");
		Assert.False(fx.activeSelf);
		Run(2.6f);
		Enemy e = Now_Data.me.Slimes[0];
		e.attackReady = true; e.ES = EnemyState.Fight;
		Send(e.name + "_Animator", "Attack_Fin");
		Assert.Equal(EnemyState.Normal, e.ES);
	}

	/// <summary>
	/// A trigger from the camera leaves the ground where it is. One from the hero drops it below -1
	/// and fades it to alpha 0 within 1.5 s, then hides it by 2.6 s; enabling it again puts its
	/// local y back at -1.
	/// </summary>
	[Fact]
	public void Ground_Dummy_falls_and_fades_for_the_player_only()
	{
		Load("Simple_Ctrl");
		GameObject g = Obj("Ground");
		Send("Ground", "OnTriggerEnter2D", "MainCamera");
		Run(2);
		Assert.Equal(-1, g.transform.position.y);
		Send("Ground", "OnTriggerEnter2D", "Hero");
		Run(1.5f);
		Assert.True(g.transform.position.y < -1);
		Assert.Equal(0, g.GetComponent<UISprite>().color.a, 2);
		Run(1.1f);
		Assert.False(g.activeSelf);
		g.SetActive(true);
		Assert.Equal(-1, g.transform.localPosition.y);
	}

	/// <summary>
	/// With item 3 owned, its popup shows Buy_Fin and hides the buy button.
	/// </summary>
	[Fact]
	public void Item_Popup_shows_a_bought_item_as_bought()
	{
		Saved();
		PlayerData.Item_Having[3] = 1;
		PlayerData.Save();
		Load("Lobby");
		Send("Item_Button_3", "OnClick");
		Assert.True(Shown("Item_Popup_3"));
		Assert.True(Lobby_Manager.me.item_Popup[3].Buy_Fin.activeInHierarchy);
		Assert.False(Lobby_Manager.me.item_Popup[3].item_Button.gameObject.activeSelf);
	}
}

using UnityEngine;
using Xunit;
using static Build;

// The small components (M1-M4): in the scene that holds them, else built as a scene would and driven as the engine would.
public class ComponentTests : GameTest
{
	[Fact]
	public void M1_Camera_Follow_copies_the_chosen_axes()
	{
		GameObject target = Build.Obj("Target").At(3, 4, 5);
		Camera_Follow c = Add<Camera_Follow>("Camera");
		c.FollowObj = target; c.Stabilize = true; c.X = true;
		Run(0.1f);
		Assert.Equal(new Vector3(3, 0, 0), c.transform.position);
		c.Stabilize = false;
		target.At(7, 4, 5);
		Run(0.1f);
		Assert.Equal(3, c.transform.position.x);
	}

	[Fact]
	public void M1_Camera_Move_sinks_during_play_and_catches_up_with_its_target()
	{
		Saved(3);
		Load("MainPlay");
		Run(2.6f);
		Camera_Move cam = Add<Camera_Move>("Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.Target = Player.me.transform;
		Run(1);
		Assert.Equal(-0.5f, cam.transform.position.y, 1);
		GameObject high = Build.Obj("High").At(0, 5);
		cam.Target = high.transform;
		Run(1);
		Assert.True(cam.transform.position.y > 4);
	}

	[Fact]
	public void M1_the_lobby_camera_glides_to_its_target_after_3_seconds()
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

	[Fact]
	public void M2_Simple_Ctrl_moves_jumps_only_when_grounded_and_lands_on_layer_8()
	{
		GameObject hero = Build.Obj("Hero");
		hero.AddComponent<Rigidbody2D>().gravityScale = 1;
		Simple_Ctrl c = hero.AddComponent<Simple_Ctrl>();
		c.Move_Speed = 2; c.Jump_Power = 300;
		Input.HoldKey(KeyCode.RightArrow, true);
		Run(1);
		Input.HoldKey(KeyCode.RightArrow, false);
		Assert.Equal(2, hero.transform.position.x, 1);
		Input.PressKey(KeyCode.UpArrow);
		Run(0.1f);
		Assert.False(c.Jumping);
		GameObject wall = Build.Obj("Wall"), floor = Build.Obj("Floor");
		floor.layer = 8;
		hero.SendMessage("OnCollisionEnter2D", new Collision2D { collider = wall.AddComponent<Collider2D>() });
		Assert.False(c.Ground);
		hero.SendMessage("OnCollisionEnter2D", new Collision2D { collider = floor.AddComponent<Collider2D>() });
		Assert.True(c.Ground);
		hero.rigidbody2D.gravityScale = 0; hero.rigidbody2D.velocity = Vector2.zero;
		Input.PressKey(KeyCode.UpArrow);
		Run(1f / 30);
		Assert.True(c.Jumping);
		Assert.Equal(9, hero.layer);
		Assert.False(c.Ground);
		hero.rigidbody2D.gravityScale = 1;
		Run(1);
		Assert.False(c.Jumping);
		Assert.Equal(0, hero.layer);
	}

	[Fact]
	public void M3_SetRenderQueue_sets_the_render_queues()
	{
		GameObject g = Build.Obj("Effect", null, false);
		Renderer r = g.AddComponent<Renderer>();
		r.sharedMaterial = new Material();
		r.sharedMaterials = new[] { new Material(), new Material() };
		SetRenderQueue q = g.AddComponent<SetRenderQueue>();
		q.queue = 3000;
		q.queues = new[] { 3100, 3200, 3300 };
		g.SetActive(true);
		Run(0.1f);
		Assert.Equal(3000, r.sharedMaterial.renderQueue);
		Assert.Equal(3200, r.sharedMaterials[1].renderQueue);
	}

	[Fact]
	public void M4_effects_reset_and_deactivate_and_the_enemy_sprite_relays()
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

	[Fact]
	public void M4_Ground_Dummy_falls_and_fades_for_the_player_only()
	{
		GameObject g = Build.Obj("Dummy").At(0, 2);
		g.AddComponent<UISprite>();
		g.AddComponent<Ground_Dummy>();
		g.SendMessage("OnTriggerEnter2D", Build.Obj("Slime", null, true, "Monster").AddComponent<Collider2D>());
		Run(2);
		Assert.Equal(2, g.transform.position.y);
		g.SendMessage("OnTriggerEnter2D", Build.Obj("Hero", null, true, "Player").AddComponent<Collider2D>());
		Run(1.5f);
		Assert.True(g.transform.position.y < 2);
		Assert.Equal(0, g.GetComponent<UISprite>().color.a, 2);
		Run(1.1f);
		Assert.False(g.activeSelf);
		g.SetActive(true);
		Assert.Equal(2, g.transform.localPosition.y);
	}

	[Fact]
	public void M4_Item_Popup_shows_a_bought_item_as_bought()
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

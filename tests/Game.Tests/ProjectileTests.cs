/*
 * Checks the bullets, explosives, effects and cameras. Each script goes on a new object of
 * Stage_1-1, and the test sets its public fields and steps frames or seconds. It then reads back
 * positions, velocities, spawned clones and whether the object was destroyed.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests
{

	[Fact]
	public void J35_bullets_move_spread_and_go()
	{
		World.Load("Stage_1-1");
		var a = World.Add<bullet_A>("a");
		// bullet_A moves by x each step, so 0.1 gives x 0.2 after two Host.Run steps.
		a.x = 0.1f;
		var b = World.Add<Rigidbody2D>("b").With<Bullet_B>();
		// Bullet_B is expected to hold velocity (x, y). Bullet_C with x 1 reaches only 0.04 after
		// two steps.
		b.x = 1; b.y = 2;
		var c = World.Add<Rigidbody2D>("c").With<Bullet_C>();
		c.x = 1;
		var owner = World.Player().gameObject;
		var d = World.Add<bullet_up>("d").With<Bullet_D>();
		d.GetComponent<bullet_up>().player = owner;
		// Bullet_D spawns two pellets per tama and is then gone. With y 0.5 and kakudo 0.5 the y
		// speeds are 0.5, -0.5, 1, -1, each pair one kakudo wider. Every pellet takes Bullet_D's
		// owner.
		d.x = 1; d.y = 0.5f; d.kakudo = 0.5f; d.tama = 2;
		d.bullet = World.Prefab<Rigidbody2D>("pellet").gameObject;
		d.bullet.AddComponent<bullet_up>();
		Host.Run(2);
		Assert.Equal(0.2f, a.transform.position.x, 4);
		Assert.Equal(new Vector2(1, 2), b.rigidbody2D.velocity);
		Assert.Equal(0.04f, c.rigidbody2D.velocity.x, 4);
		var pellets = World.All("pellet(Clone)");
		Assert.Equal(new[] { 0.5f, -0.5f, 1f, -1f }, System.Array.ConvertAll(pellets, p => p.rigidbody2D.velocity.y));
		Assert.All(pellets, p => Assert.Same(owner, p.GetComponent<bullet_up>().player));
		Assert.True(d == null);
		// Leaving the screen destroys a bullet_A that has invisible unset.
		a.SendMessage("OnBecameInvisible");
		Host.Run(1);
		Assert.True(a == null);
	}

	[Fact]
	public void J35_bullets_turned_about_z_go_up_and_about_y_go_back()
	{
		World.Load("Stage_1-1");
		var up = World.Add<bullet_A>("up");
		// Turned 90° about z the bullet moves up. Turned 180° about y it moves back along x.
		up.transform.rotation = Quaternion.Euler(0, 0, 90);
		var back = World.Add<bullet_A>("back");
		back.transform.rotation = Quaternion.Euler(0, 180, 0);
		// With invisible set, this bullet survives OnBecameInvisible.
		back.invisible = true;
		up.x = back.x = 0.1f;
		var b = World.Add<Rigidbody2D>("b").With<Bullet_B>();
		// The same z turn is expected to give Bullet_B velocity (0.2, 1).
		b.transform.rotation = up.transform.rotation;
		b.x = 1; b.y = 2;
		Host.Run(1);
		Assert.Equal(new Vector3(0, 0.1f, 0), up.transform.position);
		Assert.Equal(new Vector3(-0.1f, 0, 0), back.transform.position);
		Assert.Equal(new Vector2(0.2f, 1), b.rigidbody2D.velocity);
		back.SendMessage("OnBecameInvisible");
		Host.Run(1);
		Assert.False(back == null);
	}

	[Fact]
	public void J36_enemy_shot_knocks_the_player_up_unless_rolling()
	{
		World.Load("Stage_1-1");
		var player = World.Player();
		var e = World.Add<bullet_E>("e");
		e.shock = 3;
		Host.Run(1);
		// Rolling dodges the shot, which stays while the player takes no Damage. Not rolling, the
		// shot is destroyed and the player is knocked straight up at shock 3.
		player.rolling = true;
		e.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
		Host.Run(1);
		Assert.False(e == null || player.Damage);
		player.rolling = false;
		e.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
		Host.Run(1);
		Assert.True(e == null && player.Damage);
		Assert.Equal(new Vector2(0, 3), player.rigidbody2D.velocity);
		var e2 = World.Add<bullet_E>("e2");
		// The ground collider also destroys the shot.
		e2.SendMessage("OnTriggerEnter2D", World.Ground(0).GetComponent<BoxCollider2D>());
		Host.Run(1);
		Assert.True(e2 == null);
	}

	[Fact]
	public void J36_shock_hits_by_its_tag_mode()
	{
		// pbj_tag picks the targets: Enemy only, Player only, or Ex for both.
		foreach (var (mode, hitsEnemy, hitsPlayer) in new[] { ("Enemy", true, false), ("Player", false, true), ("Ex", true, true) })
		{
			World.Load("Stage_1-1");
			var player = World.Player();
			var enemy = World.Add<Enemy_p>("enemy").With<Enemy_A>();
			enemy.tag = "Enemy";
			enemy.max = 5;
			// With gravity off, a y velocity of 0 shows the shock does not launch the enemy. A hit
			// shows as max dropping from 5 to 4.
			enemy.With<Rigidbody2D>().gravityScale = 0;
			var s = World.Add<bullet_shock>("shock");
			s.pbj_tag = mode; s.shock = 3; s.explotion = Host.Prefab("boom");
			Host.Run(1);
			s.SendMessage("OnTriggerEnter2D", enemy.With<BoxCollider2D>());
			s.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
			Assert.Equal(hitsEnemy, enemy.max == 4);
			Assert.Equal(0f, enemy.rigidbody2D.velocity.y);
			Assert.Equal(hitsPlayer, player.Damage);
			Assert.Empty(World.All("boom(Clone)"));
			// The boom appears one frame after the hits, 0.05 below the shock, and the shock is
			// gone.
			Host.Run(1);
			Assert.Equal(-0.05f, World.All("boom(Clone)")[0].transform.position.y, 4);
			Assert.True(s == null);
		}
	}

	[Fact]
	public void J37_explosives_go_off_and_scatter()
	{
		World.Load("Stage_1-1");
		var boom = Host.Prefab("boom");
		var g = World.Add<Granade>("granade");
		// The grenade explodes about rimit 0.5 after a collision: no boom at 0.48 s, one by 0.52
		// s.
		g.rimit = 0.5f; g.explotion = boom;
		g.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("wall")));
		World.Seconds(0.48f);
		Assert.Empty(World.All("boom(Clone)"));
		World.Seconds(0.04f);
		Assert.Single(World.All("boom(Clone)"));
		Assert.True(g == null);
		var roll = World.Add<obj_roll>("barrel");
		roll.obj = boom;
		// The barrel ignores the player until obj_crash is set, then leaves a second boom.
		roll.SendMessage("OnTriggerEnter2D", World.Player().GetComponent<BoxCollider2D>());
		Host.Run(1);
		Assert.False(roll == null);
		roll.obj_crash = true;
		roll.SendMessage("OnTriggerEnter2D", World.Player().GetComponent<BoxCollider2D>());
		Host.Run(1);
		Assert.Equal(2, World.All("boom(Clone)").Length);
		var br = World.Add<Break>("break");
		br.obj = World.Prefab<Rigidbody2D>("piece").gameObject;
		// Break drops obj_int 3 pieces with space 0.1: one at once and all three by 0.3 s. Each
		// has y speed between 0.6 and y 2, and Break is gone by rimit 1.
		br.obj_int = 3; br.x = 1; br.y = 2; br.space = 0.1f; br.rimit = 1;
		Host.Run(1);
		Assert.Single(World.All("piece(Clone)"));
		World.Seconds(0.3f);
		Assert.Equal(3, World.All("piece(Clone)").Length);
		Assert.All(World.All("piece(Clone)"), p => Assert.InRange(p.rigidbody2D.velocity.y, 0.6f, 2));
		World.Seconds(0.7f);
		Assert.True(br == null);
	}

	[Fact]
	public void J37_mortar_spins_and_ignores_its_own_side()
	{
		World.Load("Stage_1-1");
		// Tagged Bullet_e, the mortar spins, is not destroyed by an Enemy hit and explodes on the
		// player.
		var m = World.Add<Mortov>("mortar");
		m.tag = "Bullet_e"; m.explotion = Host.Prefab("boom");
		Host.Run(1);
		Assert.True(m.transform.rotation.z > 0);
		m.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("e") { tag = "Enemy" }));
		Host.Run(1);
		Assert.False(m == null);
		m.SendMessage("OnCollisionEnter2D", new Collision2D(World.Player().gameObject));
		Host.Run(1);
		Assert.True(m == null);
		Assert.Single(World.All("boom(Clone)"));
	}

	[Fact]
	public void J38_effects_spawn_flicker_grow_and_go()
	{
		World.Load("Stage_1-1");
		World.Player();
		var spark = Host.Prefab("spark");
		var fx = World.Add<effect>("effect");
		fx.rimit = 0.1f; fx.obj = spark;
		var timed = World.Add<Destroy>("timed");
		timed.time = 0.2f; timed.explotion = spark;
		var far = World.Add<Distance_out>("far");
		far.dis = 1;
		var shard = World.Add<hahen>("shard");
		shard.spd = 10;
		var bl = World.Add<SpriteRenderer>("blink").With<blink>();
		var red = World.Add<SpriteRenderer>("red").With<Blink_red>();
		var grow = World.Add<Frameshower>("grow");
		grow.up = 0.1f;
		var bar = World.Add<Fire_bar>("bar");
		World.Add<Transform>("flame", bar).gameObject.SetActiveRecursively(false);
		var yellow = World.Add<test_yellow>("yellow");
		// After two steps blink shows the renderer, Blink_red has lowered green and Frameshower is
		// at scale 0. hahen is turned about z, and Distance_out keeps its object while within dis
		// 1 of the player.
		Host.Run(2);
		Assert.True(bl.renderer.enabled && red.renderer.material.color.g < 1 && grow.transform.localScale.x == 0);
		Assert.True(shard.transform.rotation.z > 0 && far != null);
		// Moved to x 2, beyond dis 1, the Distance_out object is removed.
		far.transform.position = new Vector3(2, 0, 0);
		Host.Run(1);
		Assert.True(far == null);
		Assert.False(bl.renderer.enabled);
		// 0.1 s on, the flame is active, grow has reached scale 0.3 with up 0.1 and a spark exists
		// at y 0.
		World.Seconds(0.1f);
		Assert.NotNull(GameObject.Find("flame"));
		Assert.Equal(0.3f, grow.transform.localScale.x, 3);
		Assert.Contains(World.All("spark(Clone)"), s => s.transform.position.y == 0);
		// After the finish messages, effect, hahen and timed are gone and test_yellow reports
		// IsFinish. A spark at y -0.05 has appeared.
		fx.SendMessage("OnAnimationFinish");
		yellow.SendMessage("OnAnimationFinish");
		shard.SendMessage("OnBecameInvisible");
		World.Seconds(0.1f);
		Assert.True(fx == null && shard == null && timed == null && yellow.IsFinish);
		Assert.Contains(World.All("spark(Clone)"), s => s.transform.position.y == -0.05f);
		// Fire_bar's flame is gone again within 0.6 s, and Fire_bar itself 0.2 s later.
		World.Seconds(0.6f);
		Assert.Null(GameObject.Find("flame"));
		World.Seconds(0.2f);
		Assert.True(bar == null);
	}

	[Fact]
	public void J39_cameras_follow_the_player()
	{
		World.Load("Stage_1-1");
		var player = World.Player();
		player.transform.position = new Vector3(10, 5, 0);
		var cam = World.Add<camera>("cam");
		cam.player = player.gameObject;
		var follow = World.Add<Camera>("follow").With<FollowingCameraScript>();
		var xOnly = World.Add<Camera>("x").With<FollowingCameraScript>();
		var yOnly = World.Add<Camera>("y").With<FollowingCameraScript>();
		follow.target = xOnly.target = yOnly.target = player.transform;
		xOnly.xx = true; yOnly.yy = true;
		// camera copies the player's x and keeps y 0. FollowingCameraScript moves partway after
		// one step and reaches (10, 7) after 2 s, 2 above the player. xx and yy limit it to one
		// axis.
		Host.Run(1);
		Assert.Equal(new Vector3(10, 0, 0), cam.transform.position);
		Assert.InRange(follow.transform.position.x, 0.1f, 9);
		World.Seconds(2);
		Assert.Equal(10f, follow.transform.position.x, 2);
		Assert.Equal(7f, follow.transform.position.y, 2);
		Assert.Equal(new[] { 10f, 0f }, new[] { (float)System.Math.Round(xOnly.transform.position.x, 2), xOnly.transform.position.y });
		Assert.Equal(new[] { 0f, 7f }, new[] { yOnly.transform.position.x, (float)System.Math.Round(yOnly.transform.position.y, 2) });
	}
}

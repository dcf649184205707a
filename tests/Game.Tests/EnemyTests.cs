/*
 * Runs the enemy scripts of Stage_1-1 through whole sequences. A helper builds a body and sets the
 * scripts' public tuning fields. Each test then advances time with Host.Run or World.Seconds and
 * sends message names straight to the object. It checks velocity, facing by localScale.x, spawned
 * objects found by name, sounds and PlayerPrefs counters. Every body-building helper starts with
 * World.Load, and some tests call more than one helper in turn.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// An enemy body as a stage holds it, standing on ground at the origin, the player at x.
	static T Enemy<T>(float playerX) where T : Component, new()
	{
		World.Load("Stage_1-1");
		World.Ground(-0.2f);
		World.Player().transform.position = new Vector3(playerX, 0, 0);
		var e = World.Add<T>("enemy");
		e.tag = "Enemy";
		e.With<Enemy_p>();
		e.With<Animator>();
		e.With<Rigidbody2D>();
		e.With<BoxCollider2D>().size = new Vector2(0.1f, 0.2f);
		e.With<SpriteRenderer>();
		return e;
	}

	static Enemy_A Soldier(float playerX)
	{
		var a = Enemy<Enemy_A>(playerX);
		// Layer mask with only bit 8 set. J27 later adds a ground on layer 9 and gives the AI a
		// jumplayer mask of bit 9, so the two masks select different colliders.
		a.groundlayer = 1 << 8;
		// With these values the tests expect Run_left to give x velocity -1, Jump to give y
		// velocity 3 and Bomb_throw an x speed of b, here 1. With max 2, the second Blink is the
		// one that pays point_MAX and voltage_MAX.
		a.spd = 100; a.spdM = 1; a.jump = 3; a.b = 1; a.max = 2; a.blink = 1;
		a.bullet = Host.Prefab("shot");
		// The bomb prefab carries a Rigidbody2D because the thrown bomb's velocity is read. Of the
		// shot, only position and rotation are checked.
		a.bullet2 = World.Prefab<Rigidbody2D>("bomb").gameObject;
		return a;
	}

	static Animator Anim(Component c) { return c.GetComponent<Animator>(); }

	[Fact]
	public void J26_soldier_obeys_its_messages_and_goes_after_max_hits()
	{
		var a = Soldier(2);
		var p = a.GetComponent<Enemy_p>();
		p.point_MAX = 40; p.voltage_MAX = 8;
		Host.Run(1);
		// Five Run_left messages before a single frame still leave x velocity at -1 and set
		// localScale.x to -1. Every left-side check below relies on that facing.
		for (int i = 0; i < 5; i++) a.SendMessage("Run_left");
		Host.Run(1);
		Assert.Equal(-1f, a.rigidbody2D.velocity.x);
		Assert.Equal(-1f, a.transform.localScale.x);
		a.SendMessage("Shot");
		// Facing left, the shot starts 0.05 left of the soldier and is turned about y.
		// ProjectileTests shows that this rotation sends a bullet backwards.
		Assert.Equal(-0.05f, World.All("shot")[0].transform.position.x, 4);
		Assert.True(World.All("shot")[0].transform.rotation.y > 0);
		a.SendMessage("Jump");
		Assert.Equal(3f, a.rigidbody2D.velocity.y);
		// While sitting, Shot must not add a second shot.
		a.SendMessage("sit");
		a.SendMessage("Shot");
		Assert.Single(World.All("shot"));
		Assert.False(a.GetComponent<BoxCollider2D>().enabled);
		// move_off, stand and standing in this order are expected to end with sit cleared and
		// stand set.
		a.SendMessage("move_off");
		a.SendMessage("stand");
		a.SendMessage("standing");
		Assert.True(!Anim(a).GetBool("sit") && Anim(a).GetBool("stand"));
		// Bomb raises move and the throw bool, and the bomb only appears on Bomb_throw. It leaves
		// at x speed -b for a left-facing thrower and y speed 2.5, the same y seen with b 2 in
		// J30.
		a.SendMessage("Bomb");
		Assert.True(a.move && Anim(a).GetBool("throw"));
		a.SendMessage("Bomb_throw");
		Assert.Equal(new Vector2(-1, 2.5f), World.All("bomb")[0].rigidbody2D.velocity);
		a.SendMessage("move_end");
		Assert.False(a.move || Anim(a).GetBool("throw"));
		a.SendMessage("kick");
		Assert.True(Anim(a).GetBool("kick"));
		a.SendMessage("kick_throw");
		// Before kick_throw there is one shot and one bomb, giving 1 + 1 - 1 = 1. A result of 2
		// means kick_throw added exactly one shot or bomb.
		Assert.Equal(2, World.All("shot").Length + World.All("bomb").Length - 1);
		// With max 2 the first Blink pays nothing and the second pays point_MAX 40 and voltage_MAX
		// 8. After the third, point reads 0 again.
		a.SendMessage("Blink");
		Assert.Equal(0, p.point);
		a.SendMessage("Blink");
		Assert.Equal(new[] { 40f, 8f }, new[] { (float)p.point, p.voltage });
		a.SendMessage("Blink");
		Assert.Equal(0, p.point);
		// voice15 plays on the voice source. 0.1 s later the tag is Ground, and 1.3 s after that
		// the object is gone. a == null detects this through UnityEngine.Object's overloaded
		// equality for destroyed objects.
		Assert.Equal("voice15", World.Playing(SoundManager.Instance.VoiceSource));
		World.Seconds(0.1f);
		Assert.Equal("Ground", a.tag);
		World.Seconds(1.3f);
		Assert.True(a == null);
	}

	[Fact]
	public void J27_patrol_AI_heads_for_the_player_and_jumps_at_holes()
	{
		var a = Soldier(3);
		var ai = a.With<Enemy_AI_A>();
		ai.run = true; ai.rimit = 0.1f; ai.jumplayer = 1 << 9;
		// Before any layer-9 ground exists, one frame is enough for the patrol AI to jump with the
		// soldier's jump of 3.
		Host.Run(1);
		Assert.Equal(3f, a.rigidbody2D.velocity.y);
		// A second ground just below the first, on the layer the jumplayer mask selects. With it
		// present and vertical velocity zeroed, the AI is expected to run right, toward the player
		// at x 3, without jumping.
		World.Ground(-0.24f).layer = 9;
		a.rigidbody2D.velocity = new Vector2(0, 0);
		World.Seconds(0.5f);
		Assert.Equal(0f, a.rigidbody2D.velocity.y);
		Assert.True(a.rigidbody2D.velocity.x > 0);
	}

	[Fact]
	public void J28_shooter_AI_sits_then_faces_and_shoots()
	{
		var a = Soldier(2);
		var ai = a.With<Enemy_AI_B>();
		ai.rimit = 1;
		// With rimit 1, at 0.4 s the AI is expected to be sitting with move set and no shot yet.
		// By 0.6 s it stands, faces the player at x 2 with localScale.x 1, and has fired.
		World.Seconds(0.4f);
		Assert.True(Anim(a).GetBool("sit") && a.move);
		Assert.Empty(World.All("shot"));
		World.Seconds(0.2f);
		Assert.False(Anim(a).GetBool("sit"));
		Assert.Equal(1f, a.transform.localScale.x);
		Assert.NotEmpty(World.All("shot"));
		// Turning on Bomb makes the AI throw within the next second.
		ai.Bomb = true;
		World.Seconds(1);
		Assert.True(Anim(a).GetBool("throw"));
	}

	[Fact]
	public void J29_kicker_AI_waits_out_of_range_then_runs_and_kicks()
	{
		var a = Soldier(5);
		var ai = a.With<Enemy_AI_C>();
		ai.rimit = 1; ai.dis = 2; ai.disy = 1; ai.Bomb = true;
		// The player at x 5 is farther than dis 2, so the kicker stays down for a full second.
		// Moved to x -1 the player is within dis and disy. The kicker stands within 0.2 s and 0.5
		// s later is kicking while running left at -1.
		World.Seconds(1);
		Assert.False(Anim(a).GetBool("stand"));
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-1, 0, 0);
		World.Seconds(0.2f);
		Assert.True(Anim(a).GetBool("stand"));
		World.Seconds(0.5f);
		Assert.True(Anim(a).GetBool("kick"));
		Assert.Equal(-1f, a.rigidbody2D.velocity.x);
	}

	[Fact]
	public void J30_attack_parts_aim_shots_and_throw_bombs()
	{
		// A bare Enemy_move facing left by its scale, with b 2 and move already set, so Shot and
		// Bomb work without any AI.
		var m = Enemy<Enemy_move>(2);
		m.transform.localScale = new Vector3(-1, 1, 1);
		m.bullet = World.Prefab<bullet_A>("shot").gameObject;
		// The prefab's x of 0.1 is expected to come out as -0.1 on the copy fired by a left-facing
		// shooter.
		m.bullet.GetComponent<bullet_A>().x = 0.1f;
		m.bullet2 = World.Prefab<Rigidbody2D>("bomb").gameObject;
		m.b = 2; m.move = true;
		Host.Run(1);
		m.SendMessage("Shot");
		Assert.Equal(-0.1f, World.All("shot")[0].GetComponent<bullet_A>().x);
		Anim(m).SetBool("up", true);
		m.SendMessage("Shot");
		Assert.True(World.All("shot")[1].GetComponent<bullet_A>().up);
		m.SendMessage("Bomb");
		// Here Bomb is expected to set both sit and throw.
		Assert.True(Anim(m).GetBool("sit") && Anim(m).GetBool("throw"));
		m.SendMessage("Bomb_throw");
		// b 2 to the left gives x -2 with the same 2.5 upward, launched 0.05 in front of the
		// thrower.
		Assert.Equal(new Vector2(-2, 2.5f), World.All("bomb")[0].rigidbody2D.velocity);
		Assert.Equal(-0.05f, World.All("bomb")[0].transform.position.x, 4);
		m.SendMessage("move_end");
		Assert.False(m.move || Anim(m).GetBool("throw"));
		// A new soldier facing right, driven through Enemy_Bomb by direct calls to Move and
		// Bomb_throw. b 2 to the right gives (2, 2.5).
		var a = Soldier(2);
		var bomb = a.With<Enemy_Bomb>();
		bomb.bullet2 = a.bullet2;
		bomb.b = 2;
		a.move = true;
		Host.Run(1);
		bomb.Move();
		Assert.True(Anim(a).GetBool("throw"));
		bomb.Bomb_throw();
		Assert.Equal(new Vector2(2, 2.5f), World.All("bomb")[0].rigidbody2D.velocity);
		a.SendMessage("move_end");
		Assert.False(a.move || Anim(a).GetBool("throw"));
	}

	static Enemy_Spawn Spawner(float playerX)
	{
		World.Load("Stage_1-1");
		World.Player().transform.position = new Vector3(playerX, 0, 0);
		var s = World.Add<Enemy_Spawn>("spawner");
		s.Enemy = Host.Prefab("soldier");
		s.Enemys = new GameObject[0];
		// dis and disy of 2 set the range the player must be in. With playerX 1 the player starts
		// inside it.
		s.on = true; s.dis = 2; s.disy = 2; s.rimit = 0.1f;
		return s;
	}

	[Fact]
	public void J31_spawner_waits_for_its_enemy_and_the_player()
	{
		var s = Spawner(1);
		// Only one soldier exists after a full second. Once it is destroyed, none is back 0.1 s
		// later, but one is by 0.14 s, around the rimit of 0.1.
		World.Seconds(1);
		Assert.Single(World.All("soldier(Clone)"));
		Object.Destroy(World.All("soldier(Clone)")[0]);
		World.Seconds(0.1f);
		Assert.Empty(World.All("soldier(Clone)"));
		World.Seconds(0.04f);
		Assert.Single(World.All("soldier(Clone)"));
		var ground = World.Ground(5).GetComponent<BoxCollider2D>();
		// With camera_on set, leaving a collider other than the ground turns on off. Leaving the
		// ground collider turns it on again.
		s.camera_on = true;
		s.SendMessage("OnTriggerEnter2D", ground);
		s.SendMessage("OnTriggerExit2D", World.Add<BoxCollider2D>("other"));
		Assert.False(s.on);
		s.SendMessage("OnTriggerExit2D", ground);
		Assert.True(s.on);
		// The player at x 3 is outside dis 2, so a destroyed soldier is not replaced within a
		// second.
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(3, 0, 0);
		Object.Destroy(World.All("soldier(Clone)")[0]);
		World.Seconds(1);
		Assert.Empty(World.All("soldier(Clone)"));
	}

	[Fact]
	public void J31_spawner_reverse_picks_from_Enemys_and_destroy()
	{
		var s = Spawner(1);
		// With reverse set, no clone of a comes while the player is at (1, 0). At (0, 3), beyond
		// disy 2, exactly one clone of either prefab appears, and destroy removes the spawner
		// itself.
		s.reverse = true; s.destroy = true;
		s.Enemys = new[] { Host.Prefab("a"), Host.Prefab("b") };
		World.Seconds(1);
		Assert.Empty(World.All("a(Clone)"));
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, 3, 0);
		World.Seconds(0.2f);
		Assert.Single(System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "a(Clone)" || g.name == "b(Clone)"));
		Assert.True(s == null);
	}

	[Fact]
	public void J32_helicopter_chases_then_falls_and_crashes()
	{
		var h = Enemy<heri_move>(5);
		h.spd = 100; h.spdy = 10; h.spdM = 1; h.dis = 1; h.dis2 = 1; h.think = 0.1f; h.max = 2; h.mission3 = true;
		h.item = World.Prefab<Rigidbody2D>("item").gameObject;
		h.bomb = Host.Prefab("blast");
		h.GetComponent<Enemy_p>().point_MAX = 70;
		// A child voltage_area with its collider and renderer off. The killing Blink is expected
		// to switch both on.
		var area = World.Add<CircleCollider2D>("voltage_area", h);
		area.enabled = false;
		area.With<SpriteRenderer>().enabled = false;
		// After 0.5 s the helicopter is expected to move right, toward the player at x 5, at 1
		// while climbing, with localScale.x 1.2.
		World.Seconds(0.5f);
		Assert.Equal(1f, h.rigidbody2D.velocity.x);
		Assert.True(h.rigidbody2D.velocity.y > 0);
		Assert.Equal(1.2f, h.transform.localScale.x);
		// The first Blink leaves the green channel at 0.5 a frame later. The second, with max 2,
		// pays point_MAX 70 and sends the helicopter falling at -2.
		h.SendMessage("Blink");
		Host.Run(1);
		Assert.Equal(0.5f, h.renderer.material.color.g, 3);
		h.SendMessage("Blink");
		Assert.Equal(70, h.GetComponent<Enemy_p>().point);
		Assert.Equal(-2f, h.rigidbody2D.velocity.y);
		Assert.True(area.enabled && area.renderer.enabled);
		Host.Run(1);
		Assert.True(h.transform.rotation.z != 0);
		// A Bullet_p hit is sent before the ground hit. The crash results are read one frame after
		// both: mission3 at 1, one blast, an item launched at y speed 2 and no helicopter.
		var shot = new GameObject("shot") { tag = "Bullet_p" };
		h.SendMessage("OnCollisionEnter2D", new Collision2D(shot));
		h.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("ground")));
		Host.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("mission3"));
		Assert.Single(World.All("blast(Clone)"));
		Assert.Equal(2f, World.All("item(Clone)")[0].rigidbody2D.velocity.y);
		Assert.True(h == null);
	}

	static Canon_AI Turret(string mode)
	{
		var c = Enemy<Canon_AI>(2);
		c.AI = mode; c.think = 0.5f; c.rimit = 0.1f; c.shot_spd = 2; c.max = 2;
		c.shot = World.Prefab<Rigidbody2D>("shell").gameObject;
		c.bomb = Host.Prefab("blast");
		return c;
	}

	[Fact]
	public void J33_turret_switches_on_fires_and_breaks()
	{
		var c = Turret("RIGHT");
		// No shell at 0.5 s, but one by 0.7 s, moving right at shot_spd 2. se6 has played twice
		// and the turret is turned about z.
		World.Seconds(0.5f);
		Assert.Empty(World.All("shell(Clone)"));
		World.Seconds(0.2f);
		Assert.Equal(2f, World.All("shell(Clone)")[0].rigidbody2D.velocity.x);
		Assert.Equal("se6 se6", World.Shots());
		Assert.True(c.transform.rotation.z > 0);
		// Between 1.1 s and 1.5 s the number of shells must not change, so the turret does not
		// fire in that window.
		World.Seconds(0.4f);
		int fired = World.All("shell(Clone)").Length;
		World.Seconds(0.4f);
		Assert.Equal(fired, World.All("shell(Clone)").Length);
		c.GetComponent<Enemy_p>().point_MAX = 60;
		// Turret hits leave the blue channel at 0.5. The second Blink with max 2 pays point_MAX
		// 60, and a frame later there is one blast and no turret.
		c.SendMessage("Blink");
		Host.Run(1);
		Assert.Equal(0.5f, c.renderer.material.color.b, 3);
		c.SendMessage("Blink");
		Assert.Equal(60, c.GetComponent<Enemy_p>().point);
		Host.Run(1);
		Assert.Single(World.All("blast(Clone)"));
		Assert.True(c == null);
	}

	[Fact]
	public void J33_turret_modes_down_left_and_chase()
	{
		// Each mode gets its own Turret call, and each check reads the first shell after 0.7 s.
		// DOWN drops it 0.1 below with no x speed, and LEFT sends it at -2.
		Turret("DOWN");
		World.Seconds(0.7f);
		Assert.Equal(-0.1f, World.All("shell(Clone)")[0].transform.position.y, 4);
		Assert.Equal(0f, World.All("shell(Clone)")[0].rigidbody2D.velocity.x);
		Turret("LEFT");
		World.Seconds(0.7f);
		Assert.Equal(-2f, World.All("shell(Clone)")[0].rigidbody2D.velocity.x);
		var c = Turret("CHASE");
		// CHASE aims at the player straight above at (0, 2), so the shell leaves at (0, 2),
		// shot_spd along that line. A rotation.z of 1 is the quaternion of a half turn about z.
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, 2, 0);
		World.Seconds(0.7f);
		Assert.Equal(new Vector2(0, 2), World.All("shell(Clone)")[0].rigidbody2D.velocity);
		Assert.Equal(1f, c.transform.rotation.z, 3);
	}

	static Enemy_boss_A Boss(float playerX, bool spawn)
	{
		var b = Enemy<Enemy_boss_A>(playerX);
		b.groundlayer = 1 << 8;
		b.max = 2; b.blink = 1; b.spd = 100; b.spdM = 1; b.throw_pow = 1; b.shot_pow = 2; b.Enemy_Spawn = spawn;
		b.bulletA = new[] { World.Prefab<Rigidbody2D>("shotA").gameObject, World.Prefab<Rigidbody2D>("kickA").gameObject };
		b.bulletB = new[] { World.Prefab<Rigidbody2D>("bombB").gameObject, World.Prefab<Rigidbody2D>("bombB").gameObject };
		b.voltage = Host.Prefab("volt");
		// The AI's moving list holds just "shot". bulletB holds two bomb prefabs, and J34 expects
		// Bomb_throw to launch both.
		b.With<Enemy_boss_AI>().moving = new[] { "shot" };
		return b;
	}

	[Fact]
	public void J34_boss_throws_shoots_and_ends_the_stage_through_the_HUD()
	{
		var b = Boss(3, false);
		var sm = SoundManager.Instance;
		var hud = World.Hud();
		World.Result();
		Host.Run(1);
		// One frame after start the boss is already throwing. Bomb_throw then makes both bulletB
		// bombs and plays se16.
		Assert.True(b.move && Anim(b).GetBool("throw"));
		b.SendMessage("Bomb_throw");
		Assert.Equal(2, World.All("bombB").Length);
		Assert.Equal("se16", World.Shots());
		b.SendMessage("move_end");
		// After move_end the next frame starts the shot move. Shot_A fires at shot_pow 2 to the
		// left and plays se6.
		Host.Run(1);
		Assert.True(Anim(b).GetBool("shot"));
		b.SendMessage("Shot_A");
		Assert.Equal(new Vector2(-2, 0), World.All("shotA")[0].rigidbody2D.velocity);
		Assert.Equal("se6", World.Shots());
		b.SendMessage("Blink");
		Host.Run(1);
		// Boss hits leave the red channel at 0.5. The second Blink with max 2 sets Damage and
		// plays voice15.
		Assert.Equal(0.5f, b.renderer.material.color.r, 3);
		b.SendMessage("Blink");
		Host.Run(1);
		Assert.True(b.Damage);
		Assert.Equal("voice15", World.Playing(sm.VoiceSource));
		// With Enemy_Spawn off, 1.4 s later the stage ends through the HUD. mission3 holds 100
		// minus hud.f rounded up, so hud.f 58.3 would give 41. Time is paused at timeScale 0 and
		// no score canvas is found.
		World.Seconds(1.4f);
		Assert.Equal(100 - Mathf.CeilToInt(hud.f), PlayerPrefs.GetInt("mission3"));
		Assert.True(hud.f > 58);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("Canvas_UI_score(Clone)"));
	}

	[Fact]
	public void J34_boss_kicks_near_the_player_and_with_Enemy_Spawn_just_goes()
	{
		var b = Boss(0.1f, true);
		var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		// With the player at x 0.1, after two frames one volt object exists and the boss has
		// localScale.x -1.
		Host.Run(2);
		Assert.Single(World.All("volt"));
		Assert.Equal(-1f, b.transform.localScale.x);
		// hi_kick plays se15, sets the player's Damage and knocks the player away at (4, 6).
		b.SendMessage("hi_kick");
		Assert.Equal("se15", World.Shots());
		Assert.True(player.Damage);
		Assert.Equal(new Vector2(4, 6), player.rigidbody2D.velocity);
		// max 0 with Enemy_Spawn on: the boss is gone within 1.4 s and mission3 stays 0.
		b.max = 0;
		World.Seconds(1.4f);
		Assert.True(b == null);
		Assert.Equal(0, PlayerPrefs.GetInt("mission3"));
	}
}

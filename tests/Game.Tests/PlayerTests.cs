/*
 * Checks the player's controls, shooting, hit handling, gauge and points. It also checks the
 * objects that feed them: score pops, items, hostages, gauge zones and boxes. Each test loads
 * Stage_1-1, feeds input through World.Press and Input.Hold, and sends collision and trigger
 * messages by name. Time is stepped with Host.Run and World.Seconds. A held axis stays set until a
 * test clears it with Hold at 0 or Input.ReleaseAll.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	static Player OnGround()
	{
		World.Load("Stage_1-1");
		World.Ground(-0.2f);
		Player p = World.Player();
		// The bullet prefab is tagged Bullet_p so fired shots can be found with
		// FindGameObjectsWithTag.
		p.bullet = World.Prefab<bullet_up>("bullet").gameObject;
		p.bullet.tag = "Bullet_p";
		return p;
	}

	static Animator Anim(Player p) { return p.GetComponent<Animator>(); }

	[Fact]
	public void J16_player_runs_sits_aims_jumps_and_rolls()
	{
		Player p = OnGround();
		// Pressing right with a count of 5 gives x velocity 2. A single left press flips
		// localScale.x to -1.
		World.Press("Horizontal", 1, 5);
		Assert.Equal(2f, p.rigidbody2D.velocity.x);
		World.Press("Horizontal", -1);
		Assert.Equal(-1f, p.transform.localScale.x);
		// Down sits and disables the box collider. Up clears sit and sets the up bool.
		World.Press("Vertical", -1);
		Assert.True(Anim(p).GetBool("sit"));
		Assert.False(p.GetComponent<BoxCollider2D>().enabled);
		World.Press("Vertical", 1);
		Assert.True(Anim(p).GetBool("up") && !Anim(p).GetBool("sit"));
		// Jump from the ground gives y velocity 4. Jump with down held starts a roll instead,
		// which sets Damage as well as rolling and moves at x -3 while facing left.
		World.Press("Jump", 1);
		Assert.Equal(4f, p.rigidbody2D.velocity.y);
		Input.Hold("Vertical", -1);
		World.Press("Jump", 1);
		Assert.True(p.rolling && p.Damage);
		Assert.Equal(-3f, p.rigidbody2D.velocity.x);
		// Input during the roll does not change its speed. 0.2 s ends the roll and clears Damage.
		World.Press("Horizontal", 1, 5);
		Assert.Equal(-3f, p.rigidbody2D.velocity.x);
		World.Seconds(0.2f);
		Assert.False(p.rolling || p.Damage);
		// A second roll is refused right after the first and allowed 0.5 s later.
		World.Press("Jump", 1);
		Assert.False(p.rolling);
		World.Seconds(0.5f);
		World.Press("Jump", 1);
		Assert.True(p.rolling);
	}

	[Fact]
	public void J16_no_jump_in_the_air()
	{
		Player p = OnGround();
		// One unit above the ground at y -0.2, Jump leaves y velocity at 0.
		p.transform.position = new Vector3(0, 1, 0);
		World.Press("Jump", 1);
		Assert.Equal(0f, p.rigidbody2D.velocity.y);
	}

	[Fact]
	public void J17_player_fires_from_the_stance_offset_at_most_every_bullet_time()
	{
		Player p = OnGround();
		// Holding Fire1 for a count of 5 still makes a single shot. It keeps the prefab's name,
		// starts at (0.02, 0.05) and records the player as its owner.
		World.Press("Fire1", 1, 5);
		GameObject[] shots = GameObject.FindGameObjectsWithTag("Bullet_p");
		Assert.Single(shots);
		Assert.Equal("bullet", shots[0].name);
		Assert.Equal(new Vector3(0.02f, 0.05f, 0), shots[0].transform.position);
		Assert.Same(p.gameObject, shots[0].GetComponent<bullet_up>().player);
		// After the 0.2 s wait, aiming up spawns the shot at (0, 0.1) turned about z. Facing left
		// spawns it at x -0.02 turned about y.
		World.Seconds(0.2f);
		Input.Hold("Vertical", 1);
		World.Press("Fire1", 1);
		shots = GameObject.FindGameObjectsWithTag("Bullet_p");
		Assert.Equal(new Vector3(0, 0.1f, 0), shots[1].transform.position);
		Assert.True(shots[1].transform.rotation.z > 0);
		Input.Hold("Vertical", 0);
		World.Press("Horizontal", -1);
		World.Seconds(0.2f);
		World.Press("Fire1", 1);
		shots = GameObject.FindGameObjectsWithTag("Bullet_p");
		Assert.Equal(-0.02f, shots[2].transform.position.x, 4);
		Assert.True(shots[2].transform.rotation.y > 0);
	}

	[Fact]
	public void J18_player_hit_lies_down_then_is_invincible()
	{
		Player p = OnGround();
		var pp = p.GetComponent<Player_point>();
		Host.Run(1);
		// A hit sets Damage and clears Player_point.change, which J19 shows blocks gauge gains.
		p.Blink();
		Assert.True(p.Damage && !pp.change);
		// 0.1 s later voice15 plays and the player lies down with the collider off. After 1.2 s
		// more the player is up with muteki set, and a Blink then is ignored.
		World.Seconds(0.1f);
		Assert.Equal("voice15", World.Playing(SoundManager.Instance.VoiceSource));
		Assert.True(Anim(p).GetBool("down"));
		Assert.False(p.GetComponent<BoxCollider2D>().enabled);
		World.Seconds(1.2f);
		Assert.True(p.muteki && !p.Damage);
		Assert.True(p.GetComponent<BoxCollider2D>().enabled);
		p.Blink();
		Assert.False(p.Damage);
		// 0.52 s later muteki ends, gauge gains are back on and the renderer is visible.
		World.Seconds(0.52f);
		Assert.True(!p.muteki && pp.change && p.renderer.enabled);
	}

	[Fact]
	public void J18_hit_ignored_while_rolling_and_spinning_while_airborne()
	{
		Player p = OnGround();
		Input.Hold("Vertical", -1);
		World.Press("Jump", 1);
		// A hit during a roll is ignored, leaving change true. The same hit with the player at y 2
		// turns the player about z within a frame.
		p.Blink();
		Assert.True(p.GetComponent<Player_point>().change);
		Input.ReleaseAll();
		World.Seconds(1);
		p.transform.position = new Vector3(0, 2, 0);
		p.Blink();
		Host.Run(1);
		Assert.True(p.transform.rotation.z != 0);
	}

	[Fact]
	public void J19_gauge_fills_to_100_counts_mission1_and_scales_points()
	{
		World.Load("Stage_1-1");
		var pp = World.Player().GetComponent<Player_point>();
		// Gains add up and stop at 100, so 30 then 90 gives 100, not 120.
		pp.Voltage(30);
		Assert.Equal(30f, pp.voltage);
		pp.Voltage(90);
		Assert.Equal(100f, pp.voltage);
		// 3.1 s at a full gauge sets mission1 to 1 and plays se17 and se19. Point(5) then gives
		// 500, which also shows as pop.
		World.Seconds(3.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("mission1"));
		Assert.Equal("se17 se19", World.Shots());
		pp.Point(5);
		Assert.Equal(500, pp.point);
		Assert.Equal(500, pp.pop);
	}

	[Fact]
	public void J19_points_by_gauge_gains_ignored_while_hit_and_the_drain()
	{
		World.Load("Stage_1-1");
		var pp = World.Player().GetComponent<Player_point>();
		// The same Point(5) gives 1 at gauge 0 and 15 more at gauge 30, against 500 at a full
		// gauge.
		pp.Point(5);
		Assert.Equal(1, pp.point);
		pp.voltage = 30;
		pp.Point(5);
		Assert.Equal(16, pp.point);
		// With change false, Voltage(10) is dropped.
		pp.change = false;
		pp.Voltage(10);
		Assert.Equal(30f, pp.voltage);
		// With ff 0.1 nothing drains in the first 0.1 s, then 0.5 is gone by 0.2 s.
		pp.ff = 0.1f;
		World.Seconds(0.1f);
		Assert.Equal(30f, pp.voltage);
		World.Seconds(0.1f);
		Assert.Equal(29.5f, pp.voltage, 3);
	}

	static Enemy_p Enemy(int point, float voltage)
	{
		var e = World.Add<Enemy_p>("enemy");
		e.tag = "Enemy";
		e.point = point; e.voltage = voltage;
		return e;
	}

	[Fact]
	public void J20_hits_credit_the_owner_and_pop_the_gain()
	{
		World.Load("Stage_1-1");
		Player p = World.Player();
		var pp = p.GetComponent<Player_point>();
		// The owner faces left, so on its first frame the shot turns about y.
		p.transform.localScale = new Vector3(-1, 1, 1);
		var shot = World.Add<bullet_up>("shot");
		shot.player = p.gameObject;
		shot.explotion = true;
		shot.With<pop_on>().pop = World.Pop();
		Host.Run(1);
		Assert.True(shot.transform.rotation.y > 0);
		// An enemy with point 10 and voltage 20 credits the owner with voltage 20 and point 20,
		// and the pop shows 20.
		shot.SendMessage("OnTriggerEnter2D", Enemy(10, 20).With<BoxCollider2D>());
		Assert.Equal(new[] { 20f, 20f }, new[] { pp.voltage, pp.point });
		Assert.Equal("20", GameObject.Find("pop").GetComponentInChildren<Text>().text);
		// The box's voltage 50 only counts once point is non-zero. At point 0 the gauge stays 20,
		// and at point 1 it reaches 70.
		var box = World.Add<Box_point>("box");
		box.tag = "Object";
		box.voltage = 50;
		shot.SendMessage("OnTriggerEnter2D", box.With<BoxCollider2D>());
		Assert.Equal(20f, pp.voltage);
		box.point = 1;
		shot.SendMessage("OnTriggerEnter2D", box.GetComponent<BoxCollider2D>());
		Assert.Equal(70f, pp.voltage);
	}

	[Fact]
	public void J20_an_explosion_with_no_owner_credits_every_player()
	{
		World.Load("Stage_1-1");
		var pp = World.Player().GetComponent<Player_point>();
		var blast = World.Add<bullet_up>("blast");
		blast.explotion = true;
		Host.Run(1);
		// A blast with no player set still credits the stage's player.
		blast.SendMessage("OnTriggerEnter2D", Enemy(10, 20).With<BoxCollider2D>());
		Assert.Equal(20f, pp.voltage);
	}

	[Fact]
	public void J21_score_pop_shows_the_gain_and_rises()
	{
		World.Load("Stage_1-1");
		var on = World.Add<pop_on>("enemy");
		on.pop = World.Pop();
		// 12000 shows as yellow text that rises to y 0.03 over three Host.Run steps. After that
		// pop is destroyed, 9999 comes out white.
		on.SendMessage("on", 12000);
		var text = GameObject.Find("pop").GetComponentInChildren<Text>();
		Assert.Equal("12000", text.text);
		Assert.Equal(Color.yellow, text.color);
		Host.Run(3);
		Assert.Equal(0.03f, text.rectTransform.localPosition.y, 4);
		Object.Destroy(text.transform.parent.gameObject);
		Host.Run(1);
		on.SendMessage("on", 9999);
		Assert.Equal(Color.white, GameObject.Find("pop").GetComponentInChildren<Text>().color);
	}

	[Fact]
	public void J22_items_give_a_weapon_or_count_mission2_and_points()
	{
		var sm = World.Load("Stage_1-1");
		Player p = World.Player();
		var pp = p.GetComponent<Player_point>();
		pp.voltage = 50;
		var gun = World.Add<Item>("gun_item");
		gun.gun = "MACHINE"; gun.gun_time = 0.05f; gun.bullet = Host.Prefab("machine"); gun.gun_voice = 7;
		gun.point_item = 10; gun.voltage_item = 10;
		gun.With<pop_on>().pop = World.Pop();
		// The pickup hands gun, gun_time and bullet to the player and plays se2 and voice7 for
		// gun_voice 7. It adds 10 points and 10 voltage to the 50 already there, and the pop shows
		// the new voltage, 60.
		gun.SendMessage("OnCollisionEnter2D", new Collision2D(p.gameObject));
		Assert.Equal(new object[] { "MACHINE", 0.05f, gun.bullet }, new object[] { p.gun, p.bullet_time, p.bullet });
		Assert.Equal(new[] { "se2", "voice7" }, new[] { World.Shots(), World.Playing(sm.VoiceSource) });
		Assert.Equal(new[] { 10f, 60f }, new[] { (float)pp.point, pp.voltage });
		Assert.Equal("60", GameObject.Find("pop").GetComponentInChildren<Text>().text);
		var food = World.Add<Item>("food");
		food.mission2 = true;
		// A mission2 item plays se5 and sets mission2 to 1. A frame later the earlier gun item is
		// also gone.
		food.SendMessage("OnCollisionEnter2D", new Collision2D(p.gameObject));
		Host.Run(1);
		Assert.Equal("se5", World.Shots());
		Assert.Equal(1, PlayerPrefs.GetInt("mission2"));
		Assert.Null(GameObject.Find("gun_item"));
	}

	[Fact]
	public void J23_hostage_thanks_once_and_flies_off_when_shot()
	{
		var sm = World.Load("Stage_1-1");
		Player p = World.Player();
		var h = World.Add<human>("human");
		h.max = 2; h.point_item = 10; h.thank = new Sprite(); h.thank_B = new Sprite();
		h.human_A = World.Prefab<Rigidbody2D>("human_A").gameObject;
		h.With<SpriteRenderer>();
		var e = h.With<Enemy_p>();
		e.point_MAX = 99;
		var child = World.Add<SpriteRenderer>("child", h);
		// Two touches count once: mission3 is 1 and points are 10. The child and body sprites
		// change to thank and thank_B.
		h.SendMessage("OnCollisionEnter2D", new Collision2D(p.gameObject));
		h.SendMessage("OnCollisionEnter2D", new Collision2D(p.gameObject));
		Assert.Equal(1, PlayerPrefs.GetInt("mission3"));
		Assert.Equal(10, p.GetComponent<Player_point>().point);
		Assert.Same(h.thank, child.sprite);
		Assert.Same(h.thank_B, h.GetComponent<SpriteRenderer>().sprite);
		// Here the first Blink already gives point_MAX 99. The second, with max 2, sets mission3
		// back to 0, plays voice16, launches human_A at y speed 0.5 and removes the hostage.
		h.SendMessage("Blink");
		Assert.Equal(99, e.point);
		h.SendMessage("Blink");
		Host.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("mission3"));
		Assert.Equal("voice16", World.Playing(sm.VoiceSource));
		Assert.Equal(0.5f, GameObject.Find("human_A").rigidbody2D.velocity.y, 3);
		Assert.Null(GameObject.Find("human"));
	}

	[Fact]
	public void J24_gauge_zone_charges_a_player_inside()
	{
		World.Load("Stage_1-1");
		Player p = World.Player();
		var pp = p.GetComponent<Player_point>();
		var zone = World.Add<bullet_p>("zone");
		zone.ff = 0.1f;
		var body = p.GetComponent<BoxCollider2D>();
		// Inside the zone with ff 0.1 the gauge gains 4 in 0.5 s, and nothing once the player has
		// left. With the zone raised to y 0.1 and the player sitting, it gains only 1 in 0.5 s.
		zone.SendMessage("OnTriggerEnter2D", body);
		World.Seconds(0.5f);
		Assert.Equal(4f, pp.voltage);
		zone.SendMessage("OnTriggerExit2D", body);
		World.Seconds(0.5f);
		Assert.Equal(4f, pp.voltage);
		zone.transform.position = new Vector3(0, 0.1f, 0);
		zone.SendMessage("OnTriggerEnter2D", body);
		Input.Hold("Vertical", -1);
		World.Seconds(0.5f);
		Assert.Equal(5f, pp.voltage);
	}

	[Fact]
	public void J25_box_darkens_per_hit_and_breaks_on_the_last()
	{
		World.Load("Stage_1-1");
		var box = World.Add<Box>("box");
		box.With<SpriteRenderer>();
		var points = box.With<Box_point>();
		points.point_MAX = 30; points.voltage_MAX = 5;
		box.max = 2; box.break_on = true;
		box.item = World.Prefab<Rigidbody2D>("item").gameObject;
		box.obj = Host.Prefab("pieces");
		var shot = World.Add<BoxCollider2D>("shot");
		shot.tag = "Bullet_p";
		Host.Run(1);
		// The first hit leaves red at 0.5 a frame later and gives no points. The second hit with
		// max 2 pays 30 and 5. A frame later there is an item at y speed 2, the pieces and no box.
		box.SendMessage("OnTriggerEnter2D", shot);
		Host.Run(1);
		Assert.Equal(0.5f, box.renderer.material.color.r, 3);
		Assert.Equal(0, points.point);
		box.SendMessage("OnTriggerEnter2D", shot);
		Assert.Equal(new[] { 30f, 5f }, new[] { (float)points.point, points.voltage });
		Host.Run(1);
		Assert.Equal(2f, GameObject.Find("item(Clone)").rigidbody2D.velocity.y);
		Assert.NotNull(GameObject.Find("pieces(Clone)"));
		Assert.Null(GameObject.Find("box"));
	}
}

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
		a.groundlayer = 1 << 8;
		a.spd = 100; a.spdM = 1; a.jump = 3; a.b = 1; a.max = 2; a.blink = 1;
		a.bullet = Host.Prefab("shot");
		a.bullet2 = World.Prefab<Rigidbody2D>("bomb").gameObject;
		return a;
	}

	static Animator Anim(Component c) { return c.GetComponent<Animator>(); }
	static GameObject[] All(string name) { return System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == name); }

	[Fact]
	public void J26_soldier_obeys_its_messages_and_goes_after_max_hits()
	{
		var a = Soldier(2);
		var p = a.GetComponent<Enemy_p>();
		p.point_MAX = 40; p.voltage_MAX = 8;
		Host.Run(1);
		for (int i = 0; i < 5; i++) a.SendMessage("Run_left");
		Host.Run(1);
		Assert.Equal(-1f, a.rigidbody2D.velocity.x);
		Assert.Equal(-1f, a.transform.localScale.x);
		a.SendMessage("Shot");
		Assert.Equal(-0.05f, All("shot")[0].transform.position.x, 4);
		Assert.True(All("shot")[0].transform.rotation.y > 0);
		a.SendMessage("Jump");
		Assert.Equal(3f, a.rigidbody2D.velocity.y);
		a.SendMessage("sit");
		a.SendMessage("Shot");
		Assert.Single(All("shot"));
		Assert.False(a.GetComponent<BoxCollider2D>().enabled);
		a.SendMessage("move_off");
		a.SendMessage("stand");
		a.SendMessage("standing");
		Assert.True(!Anim(a).GetBool("sit") && Anim(a).GetBool("stand"));
		a.SendMessage("Bomb");
		Assert.True(a.move && Anim(a).GetBool("throw"));
		a.SendMessage("Bomb_throw");
		Assert.Equal(new Vector2(-1, 2.5f), All("bomb")[0].rigidbody2D.velocity);
		a.SendMessage("move_end");
		Assert.False(a.move || Anim(a).GetBool("throw"));
		a.SendMessage("kick");
		Assert.True(Anim(a).GetBool("kick"));
		a.SendMessage("kick_throw");
		Assert.Equal(2, All("shot").Length + All("bomb").Length - 1);
		a.SendMessage("Blink");
		Assert.Equal(0, p.point);
		a.SendMessage("Blink");
		Assert.Equal(new[] { 40f, 8f }, new[] { (float)p.point, p.voltage });
		a.SendMessage("Blink");
		Assert.Equal(0, p.point);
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
		Host.Run(1);
		Assert.Equal(3f, a.rigidbody2D.velocity.y);
		World.Ground(-0.24f).layer = 9;
		a.rigidbody2D.velocity = new Vector2(0, 0);
		World.Seconds(0.5f);
		Assert.Equal(0f, a.rigidbody2D.velocity.y);
		Assert.True(a.rigidbody2D.velocity.x > 0 || All("shot").Length > 0 || a.move);
	}

	[Fact]
	public void J28_shooter_AI_sits_then_faces_and_shoots()
	{
		var a = Soldier(2);
		var ai = a.With<Enemy_AI_B>();
		ai.rimit = 1;
		World.Seconds(0.4f);
		Assert.True(Anim(a).GetBool("sit") && a.move);
		Assert.Empty(All("shot"));
		World.Seconds(0.2f);
		Assert.False(Anim(a).GetBool("sit"));
		Assert.Equal(1f, a.transform.localScale.x);
		Assert.NotEmpty(All("shot"));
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
		var m = Enemy<Enemy_move>(2);
		m.transform.localScale = new Vector3(-1, 1, 1);
		m.bullet = World.Prefab<bullet_A>("shot").gameObject;
		m.bullet.GetComponent<bullet_A>().x = 0.1f;
		m.bullet2 = World.Prefab<Rigidbody2D>("bomb").gameObject;
		m.b = 2; m.move = true;
		Host.Run(1);
		m.SendMessage("Shot");
		Assert.Equal(-0.1f, All("shot")[0].GetComponent<bullet_A>().x);
		Anim(m).SetBool("up", true);
		m.SendMessage("Shot");
		Assert.True(All("shot")[1].GetComponent<bullet_A>().up);
		m.SendMessage("Bomb");
		Assert.True(Anim(m).GetBool("sit") && Anim(m).GetBool("throw"));
		m.SendMessage("Bomb_throw");
		Assert.Equal(new Vector2(-2, 2.5f), All("bomb")[0].rigidbody2D.velocity);
		Assert.Equal(-0.05f, All("bomb")[0].transform.position.x, 4);
		m.SendMessage("move_end");
		Assert.False(m.move || Anim(m).GetBool("throw"));
		var a = Soldier(2);
		var bomb = a.With<Enemy_Bomb>();
		bomb.bullet2 = a.bullet2;
		a.move = true;
		Host.Run(1);
		bomb.Move();
		Assert.True(Anim(a).GetBool("throw"));
		a.SendMessage("move_end");
		Assert.False(a.move || Anim(a).GetBool("throw"));
	}
}

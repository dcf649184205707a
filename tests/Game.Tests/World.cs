// The host's part for the tests: builds what a scene would hold and runs it through the stand-in.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class World
{
	// A fresh scene named level, with no saved settings, repeatable randomness and a SoundManager
	// whose clips are named bgm0, se0, voice0 ...
	public static SoundManager Load(string level)
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 1;
		Application.LoadLevel(level);
		Host.Run(1);
		var sm = Add<SoundManager>("SoundManager");
		sm.BGM = Clips("bgm");
		sm.SE = Clips("se");
		sm.Voice = Clips("voice");
		return sm;
	}

	static AudioClip[] Clips(string kind)
	{
		var clips = new AudioClip[20];
		for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip(kind + i);
		return clips;
	}

	public static T Add<T>(string name, Component parent = null) where T : Component, new()
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	public static T With<T>(this Component c) where T : Component, new() { return c.gameObject.AddComponent<T>(); }

	public static Text[] Texts(int n, Component parent = null)
	{
		var texts = new Text[n];
		for (int i = 0; i < n; i++) texts[i] = Add<Text>("text" + i, parent);
		return texts;
	}

	// A UI script on its own object, each named Text (or Text[] and Image[] of three) field
	// filled with children of that object named after the field.
	public static T Ui<T>(string name, string fields) where T : Component, new()
	{
		T ui = Add<T>(name);
		foreach (string n in fields.Split(' '))
		{
			FieldInfo f = typeof(T).GetField(n);
			if (f.FieldType == typeof(Text)) f.SetValue(ui, Add<Text>(n, ui));
			else if (f.FieldType == typeof(Text[])) f.SetValue(ui, new[] { Add<Text>(n + 0, ui), Add<Text>(n + 1, ui), Add<Text>(n + 2, ui) });
			else f.SetValue(ui, new[] { Add<Image>(n + 0, ui), Add<Image>(n + 1, ui), Add<Image>(n + 2, ui) });
		}
		return ui;
	}

	public static UI_stage Hud(string name = "Canvas_UI_score(Clone)")
	{
		var hud = Ui<UI_stage>(name, "aoudience aoudience_now aoudience_high time voltage gun");
		hud.timer = 60;
		return hud;
	}

	const string ScoreTexts = "Scere take mission_1 mission_2 mission_3 mission_11 mission_22 mission_33 aoudience aoudience_new aoudience_high ne_re_give ne_re_give_image";

	// The result screen, its children hidden until it opens.
	public static UI_stop_B Result()
	{
		var b = Ui<UI_stop_B>("Canvas_UI_Stop", ScoreTexts + " rank_A rank_B");
		b.rank = new[] { 100, 1000, 10000, 50000, 100000, 150000, 200000 };
		b.next_stage = "Stage_1-2";
		b.nokori_stage = 1;
		foreach (Transform c in b.transform) c.gameObject.SetActiveRecursively(false);
		return b;
	}

	public static UI_stop_C Pause()
	{
		var c = Ui<UI_stop_C>("Canvas_UI_pouse", ScoreTexts);
		c.nokori_stage = 1;
		foreach (Transform t in c.transform) t.gameObject.SetActiveRecursively(false);
		return c;
	}

	// A player as a stage holds it, standing at the origin.
	public static Player Player()
	{
		var p = Add<Player>("Player");
		p.tag = "Player";
		p.With<Player_point>().ff = 10;
		p.With<Animator>();
		p.With<Rigidbody2D>();
		p.With<BoxCollider2D>().size = new Vector2(0.1f, 0.3f);
		p.With<SpriteRenderer>();
		p.groundlayer = 1 << 8;
		p.spd = 50; p.spdM = 2; p.jump = 4; p.bullet_time = 0.2f;
		p.roll_spd = 3; p.roll_time_rimit = 0.2f; p.blink = 1; p.muteki_f = 0.5f;
		return p;
	}

	public static GameObject Ground(float y)
	{
		var g = new GameObject("ground") { layer = 8, tag = "Ground" };
		g.AddComponent<BoxCollider2D>().size = new Vector2(10, 0.2f);
		g.transform.position = new Vector3(0, y, 0);
		return g;
	}

	// A score pop prefab: a UI_pop over its Text.
	public static GameObject Pop()
	{
		var pop = Host.Prefab("pop");
		pop.AddComponent<UI_pop>().text = Add<Text>("pop_text", pop.transform);
		return pop;
	}

	// A prefab of name with component T.
	public static T Prefab<T>(string name) where T : Component, new()
	{
		return Host.Prefab(name).AddComponent<T>();
	}

	public static void Press(string input, float value, int frames = 1)
	{
		Input.Hold(input, value);
		Host.Run(frames);
		Input.Hold(input, 0);
	}

	public static void Seconds(float s) { Host.Run((int)Math.Round(s / 0.02f)); }

	public static GameObject[] All(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToArray(); }

	// The effects sounded since the last call, by clip name.
	public static string Shots()
	{
		var shots = SoundManager.Instance.SEsource.shots;
		string names = string.Join(" ", shots.Select(c => c.name));
		shots.Clear();
		return names;
	}

	public static string Playing(AudioSource source) { return source.isPlaying ? source.clip.name : null; }
}

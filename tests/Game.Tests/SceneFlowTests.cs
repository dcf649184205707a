/*
 * Drives the game's scene scripts frame by frame through World and Host, and checks what each
 * screen shows, plays and loads: logo, title, stage opening, HUD, countdown, pause, result, game
 * over, story, staff wall, sound manager and reset objects. Each test starts from World.Load,
 * which clears the scene and all prefs, so any pref a scene should read is set after that call.
 * Time passes only through Host.Run or World.Seconds, at 0.02 s a frame. World.Shots drains the
 * effect sounds heard since its last call, so assertions count sounds between two checkpoints.
 * Tests share static state and run one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests
{
	[Fact]
	public void J1_logo_fades_in_then_loads_title()
	{
		World.Load("logo");
		var logo = World.Add<SpriteRenderer>("rogo").With<Surf_rogo>();
		// The first frame leaves the logo fully transparent, and 24 more frames bring alpha to 1
		// within three decimal places. The level stays logo until World.Seconds(1.6f), which is 80
		// frames, has passed.
		Host.Run(1);
		Assert.Equal(0f, logo.GetComponent<SpriteRenderer>().color.a);
		Host.Run(24);
		Assert.Equal(1f, logo.GetComponent<SpriteRenderer>().color.a, 3);
		Assert.Equal("logo", Application.loadedLevelName);
		World.Seconds(1.6f);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void J2_title_picks_a_movie_toggles_ranking_and_loads_the_stage()
	{
		World.Load("title");
		PlayerPrefs.SetInt("Take", 3);
		PlayerPrefs.SetInt("Stage_1-2", 500);
		var t = World.Texts(2);
		var ui = t[0].With<UI_title>();
		ui.text = t[0]; ui.title = t[1]; ui.image = t[0].With<Image>();
		ui.image_in = new[] { new Sprite(), new Sprite(), new Sprite() };
		ui.stage_name_rimit = 3; ui.rimit = 0.2f;
		World.Seconds(0.3f);
		// Reading with a default of 9 tells a key set to 0 apart from a deleted key, so a sum of 0
		// means the title screen set both keys to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Take", 9) + PlayerPrefs.GetInt("Stage_1-2", 9));
		// One frame of Horizontal +1 moves from movie 1 to movie 2 and shows the second sprite of
		// image_in.
		World.Press("Horizontal", 1);
		Host.Run(1);
		Assert.Equal("MOVIE 2", t[0].text);
		Assert.Same(ui.image_in[1], ui.image.sprite);
		World.Seconds(0.3f);
		World.Press("Vertical", 1);
		Host.Run(1);
		Assert.Equal("WEEKLY MOVIE 2 RANKING", t[0].text);
		World.Seconds(0.3f);
		World.Press("Vertical", -1);
		World.Seconds(0.3f);
		// This call drains the sounds played so far, so the next Shots call reports only what the
		// Jump press set off.
		World.Shots();
		World.Press("Jump", 1);
		Assert.Equal("se10 se2", World.Shots());
		// Movie 2 leads to Stage_2-1_S, which loads between 1.9 s and 2.1 s after the press.
		World.Seconds(1.9f);
		Assert.Equal("title", Application.loadedLevelName);
		World.Seconds(0.2f);
		Assert.Equal("Stage_2-1_S", Application.loadedLevelName);
	}

	[Fact]
	public void J12_sound_plays_by_index_at_its_levels()
	{
		var sm = World.Load("stage");
		sm.volume.SE = 0.5f;
		SoundManager.Instance.PlayBGM(1);
		// Calling PlayBGM twice with the same index must still leave bgm1 playing on the looping
		// source.
		SoundManager.Instance.PlayBGM(1);
		SoundManager.Instance.PlaySE(3);
		SoundManager.Instance.PlaySE(5);
		SoundManager.Instance.PlayVoice(4);
		// Index 99 lies past the 20 clips that World.Load gives each kind, and the test expects it
		// to add no shot.
		SoundManager.Instance.PlaySE(99);
		Assert.Equal("bgm1", World.Playing(sm.BGMsource));
		Assert.True(sm.BGMsource.loop);
		Assert.Equal("se3 se5", World.Shots());
		Assert.Equal(0.5f, sm.SEsource.volume);
		Assert.Equal("voice4", World.Playing(sm.VoiceSource));
		// The mute flag reaches the three sources only after a frame runs.
		sm.volume.Mute = true;
		Host.Run(1);
		Assert.True(sm.BGMsource.mute && sm.SEsource.mute && sm.VoiceSource.mute);
		SoundManager.Instance.StopBGM();
		Assert.Null(World.Playing(sm.BGMsource));
	}

	[Fact]
	public void J3_stage_opening_stops_time_then_starts_the_HUD()
	{
		var sm = World.Load("Stage_1-3");
		PlayerPrefs.SetInt("Take", 2);
		PlayerPrefs.SetInt("score_now", 700);
		PlayerPrefs.SetInt("highscore_Stage_1-3", 900);
		// World.Ui fills the four named Text fields with children of Canvas_UI_start that bear the
		// same names.
		var a = World.Ui<UI_stop_A>("Canvas_UI_start", "aoudience aoudience_high Scere take");
		a.UI_score = Host.Prefab("Canvas_UI_score");
		a.msc = 3;
		Host.Run(1);
		Assert.Equal(0f, Time.timeScale);
		// A stored Take of 2 shows as 3/15, and Scere shows the 3 that ends the level name. The
		// audience texts show score_now and the stage high score.
		Assert.Equal(new[] { "3/15", "3", "700", "900" }, new[] { a.take.text, a.Scere.text, a.aoudience.text, a.aoudience_high.text });
		Assert.Equal("voice0", World.Playing(sm.VoiceSource));
		// The opening runs on while timeScale is 0. At 2.9 s (145 frames) the HUD is still absent.
		// By 3.1 s the HUD is cloned from the prefab, the start canvas is gone, time runs again,
		// voice1 plays and bgm3 follows msc.
		World.Seconds(2.9f);
		Assert.Null(GameObject.Find("Canvas_UI_score(Clone)"));
		World.Seconds(0.2f);
		Assert.NotNull(GameObject.Find("Canvas_UI_score(Clone)"));
		Assert.Null(GameObject.Find("Canvas_UI_start"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("voice1", World.Playing(sm.VoiceSource));
		Assert.Equal("bgm3", World.Playing(sm.BGMsource));
	}

	[Fact]
	public void J4_HUD_shows_points_gauge_time_and_weapon_then_opens_the_result()
	{
		World.Load("Stage_1-1");
		PlayerPrefs.SetInt("score_now", 5);
		PlayerPrefs.SetInt("highscore_Stage_1-1", 6);
		var pp = World.Player().GetComponent<Player_point>();
		var hud = World.Hud();
		// The call places the hidden result canvas in the scene, and the time-out later opens it.
		var result = World.Result();
		pp.point = 123; pp.voltage = 49;
		Host.Run(1);
		// The texts show score_now, the stage high score, the points, the voltage with a percent
		// sign and the weapon name. The time text shows the 60-second timer minus playtime.
		Assert.Equal(new[] { "5", "6", "123", "49%", "gun" }, new[] { hud.aoudience_now.text, hud.aoudience_high.text, hud.aoudience.text, hud.voltage.text, hud.gun.text });
		Assert.Equal("60", hud.time.text);
		Assert.Equal(Color.white, hud.voltage.color);
		// Voltage 49 is white and 50 is green, so 50 is the lowest green value; 100 turns magenta.
		pp.voltage = 50;
		// Playtime 10 leaves 60 - 10 = 50 in yellow, and 50.5 leaves 9.5 in red.
		pp.playtime = 10;
		Host.Run(1);
		Assert.Equal(Color.green, hud.voltage.color);
		Assert.Equal(Color.yellow, hud.time.color);
		Assert.Equal("50", hud.time.text);
		pp.voltage = 100;
		pp.playtime = 50.5f;
		Host.Run(1);
		Assert.Equal(Color.magenta, hud.voltage.color);
		Assert.Equal(Color.red, hud.time.color);
		Assert.Equal("9.5", hud.time.text);
		// GameObject.Find finds only active objects, so the result's Scere child is absent until
		// the result opens.
		Assert.Null(GameObject.Find("Scere"));
		// Reaching 60 s of playtime opens the result within two frames, stops time and removes the
		// HUD.
		pp.playtime = 60;
		Host.Run(2);
		Assert.NotNull(GameObject.Find("Scere"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("Canvas_UI_score(Clone)"));
	}

	[Fact]
	public void J5_countdown_shows_each_second_with_one_sound()
	{
		World.Load("Stage_1-1");
		World.Player();
		var hud = World.Hud();
		// A timer of 3 makes the count show 3 on the first frame, with one se8.
		hud.timer = 3;
		var count = hud.With<UI_count>();
		count.count = World.Add<Text>("count");
		Host.Run(1);
		Assert.Equal("3", count.count.text);
		Assert.Equal("se8", World.Shots());
		// 45 more frames keep the count at 3 and sound nothing, and 5 more frames make it 2 with
		// one se8, so each whole second gets exactly one sound.
		World.Seconds(0.9f);
		Assert.Equal("3", count.count.text);
		Assert.Empty(World.Shots());
		World.Seconds(0.1f);
		Assert.Equal("2", count.count.text);
		Assert.Equal("se8", World.Shots());
	}

	/// <summary>
	/// Builds Stage_1-1 paused at the given Take, with missions 1, 2 and 1, a score_now of 171001
	/// and 1000 points. A child under the HUD shows whether the HUD is hidden. After one plain
	/// frame, Pouse is held for two frames.
	/// </summary>
	static UI_stop_C Paused(int take)
	{
		World.Load("Stage_1-1");
		PlayerPrefs.SetInt("Take", take);
		PlayerPrefs.SetInt("mission1", 1);
		PlayerPrefs.SetInt("mission2", 2);
		PlayerPrefs.SetInt("mission3", 1);
		PlayerPrefs.SetInt("score_now", 171001);
		var pause = World.Pause();
		Player p = World.Player();
		p.bullet = Host.Prefab("bullet");
		p.GetComponent<Player_point>().point = 1000;
		World.Add<Text>("hud_child", World.Hud());
		Host.Run(1);
		World.Press("Pouse", 1, 2);
		return pause;
	}

	[Fact]
	public void J6_pause_shows_the_run_and_continues()
	{
		var pause = Paused(2);
		// Pausing hides the HUD's child and shows the pause panel, sounds se9 and stops time.
		Assert.Null(GameObject.Find("hud_child"));
		Assert.NotNull(GameObject.Find("Scere"));
		Assert.Equal("se9", World.Shots());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "2/15", "1" }, new[] { pause.take.text, pause.Scere.text });
		World.Seconds(0.8f);
		// Missions 1 and 3 count once, at 20000 and 50000, and mission 2 counts twice at 50000.
		// The total is 1000 + 20000 + 100000 + 50000 = 171000. aoudience_new shows score_now, and
		// with no stage high score saved the high text turns magenta.
		Assert.Equal(new[] { "x1", "20000", "x2", "100000", "x1", "50000" }, new[] { pause.mission_11.text, pause.mission_1.text, pause.mission_22.text, pause.mission_2.text, pause.mission_33.text, pause.mission_3.text });
		Assert.Equal("171000", pause.aoudience.text);
		Assert.Equal("171001", pause.aoudience_new.text);
		Assert.Equal(Color.magenta, pause.aoudience_high.color);
		World.Seconds(0.3f);
		// Pressing Pouse again restores the HUD child, hides the panel, sounds se2 and runs time
		// again.
		World.Press("Pouse", 1);
		Host.Run(2);
		Assert.Equal("se2", World.Shots());
		Assert.NotNull(GameObject.Find("hud_child"));
		Assert.Null(GameObject.Find("Scere"));
		Assert.Equal(1f, Time.timeScale);
		// A second pause sums its own points; a Fire1 confirm fires no shot.
		GameObject.Find("Player").GetComponent<Player_point>().point = 5000;
		World.Press("Pouse", 1);
		World.Seconds(1.1f);
		// With 5000 points the same missions give 5000 + 170000 = 175000.
		Assert.Equal("175000", pause.aoudience.text);
		World.Press("Fire1", 1);
		Host.Run(2);
		Assert.Empty(World.All("bullet"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J6_pause_retries_only_while_takes_remain_and_gives_up_to_game_over()
	{
		// At Take 15, Horizontal -1 then Jump resumes time and keeps the player. At Take 14 the
		// same input removes the player and reloads Stage_1-1.
		Paused(15);
		World.Seconds(1.1f);
		World.Press("Horizontal", -1);
		World.Press("Jump", 1);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Player"));
		Paused(14);
		World.Seconds(1.1f);
		World.Press("Horizontal", -1);
		World.Press("Jump", 1);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal("Stage_1-1", Application.loadedLevelName);
		// With Take 1, Vertical -1 then Fire1 leads to GAMEOVER_1.
		Paused(1);
		World.Seconds(1.1f);
		World.Press("Vertical", -1);
		World.Press("Fire1", 1);
		Assert.Equal("GAMEOVER_1", Application.loadedLevelName);
	}

	/// <summary>
	/// Opens the Stage_1-1 result with a score_now of 500, the given high score and points, and
	/// bgm0 playing so a test can see the result stop it. No missions are set, so the total equals
	/// the points unless a test sets them.
	/// </summary>
	static UI_stop_B Result(int points, int highscore)
	{
		World.Load("Stage_1-1");
		PlayerPrefs.SetInt("score_now", 500);
		PlayerPrefs.SetInt("highscore_Stage_1-1", highscore);
		World.Player().GetComponent<Player_point>().point = points;
		var result = World.Result();
		SoundManager.Instance.PlayBGM(0);
		result.enable_child();
		return result;
	}

	[Fact]
	public void J7_result_adds_the_missions_ranks_and_goes_next()
	{
		var r = Result(1000, 0);
		var sm = SoundManager.Instance;
		// These are set after Result, because World.Load inside it deletes all prefs. The result
		// reads them only once frames run after enable_child.
		PlayerPrefs.SetInt("mission1", 1);
		PlayerPrefs.SetInt("mission2", 1);
		PlayerPrefs.SetInt("mission3", 2);
		// voice2 starts as soon as the result opens, before any frame.
		Assert.Equal("voice2", World.Playing(sm.VoiceSource));
		Host.Run(1);
		Assert.Null(World.Playing(sm.BGMsource));
		World.Seconds(1.5f);
		// Each mission adds its line one second apart: 20000 with se3, then 50000 with se5, then 2
		// × 50000 = 100000 with se2.
		Assert.Equal(new[] { "x1", "20000", "se3" }, new[] { r.mission_11.text, r.mission_1.text, World.Shots() });
		World.Seconds(1);
		Assert.Equal(new[] { "50000", "se5" }, new[] { r.mission_2.text, World.Shots() });
		World.Seconds(1);
		Assert.Equal(new[] { "100000", "se2" }, new[] { r.mission_3.text, World.Shots() });
		World.Seconds(1);
		// 1000 + 20000 + 50000 + 100000 = 171000 beats both the run best of 500 and the saved high
		// score of 0. All three texts show it, and the high score is stored.
		Assert.Equal(new[] { "171000", "171000", "171000" }, new[] { r.aoudience.text, r.aoudience_new.text, r.aoudience_high.text });
		Assert.Equal(Color.magenta, r.aoudience_high.color);
		Assert.Equal(171000, PlayerPrefs.GetInt("highscore_Stage_1-1"));
		// 171000 lies between the 150000 and 200000 thresholds that World.Result sets, which gives
		// A++ with se11.
		Assert.Equal(new[] { "A++", "A++", "se11" }, new[] { r.rank_A.text, r.rank_B.text, World.Shots() });
		World.Seconds(1.5f);
		// Jump moves to next_stage and saves the stage total under Stage_1-1. It leaves mission2
		// and score_now at 0 or unset.
		World.Press("Jump", 1);
		Assert.Equal("Stage_1-2", Application.loadedLevelName);
		Assert.Equal(171000, PlayerPrefs.GetInt("Stage_1-1"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission2") + PlayerPrefs.GetInt("score_now"));
	}

	[Fact]
	public void J7_rank_letters_at_and_around_the_thresholds()
	{
		// A total equal to a threshold keeps the lower letter: 100 stays F and 1000 stays E, while
		// 1001 moves to C. Earlier sounds also sit in Shots, so only the last one is checked.
		foreach (var (points, letter, sound) in new[] { (99, "F", "se7"), (100, "F", "se7"), (101, "E", "se8"), (1000, "E", "se8"), (1001, "C", "se8"), (200001, "S", "se12") })
		{
			var r = Result(points, 0);
			World.Seconds(4.6f);
			Assert.Equal(letter, r.rank_B.text);
			Assert.EndsWith(sound, World.Shots());
		}
	}

	[Fact]
	public void J7_high_score_and_run_best_kept_when_not_beaten()
	{
		// 400 points beat neither the run best of 500 nor the high score of 5000, so both values
		// stay, neither text turns magenta, and the rank is E.
		var r = Result(400, 5000);
		World.Seconds(4.6f);
		Assert.Equal(new[] { "400", "500", "5000" }, new[] { r.aoudience.text, r.aoudience_new.text, r.aoudience_high.text });
		Assert.NotEqual(Color.magenta, r.aoudience_high.color);
		Assert.Equal(5000, PlayerPrefs.GetInt("highscore_Stage_1-1"));
		Assert.NotEqual(Color.magenta, r.aoudience_new.color);
		Assert.Equal(500, PlayerPrefs.GetInt("score_now"));
		Assert.Equal("E", r.rank_A.text);
	}

	[Fact]
	public void J8_game_over_clears_the_run_and_returns_to_title()
	{
		World.Load("GAMEOVER_1");
		PlayerPrefs.SetInt("Stage_1-5", 9);
		PlayerPrefs.SetInt("mission3", 9);
		PlayerPrefs.SetInt("Take", 9);
		var g = World.Add<UI_gameover>("gameover");
		g.stage_Langth = 4; g.stage_Name = "Stage_1-";
		Host.Run(1);
		// The game over screen sets time scale to 0.5. The prefs stay until about 7 s, when the
		// screen loads title, restores time and zeroes Stage_1-5, mission3 and Take.
		Assert.Equal(0.5f, Time.timeScale);
		World.Seconds(6.9f);
		Assert.Equal(9, PlayerPrefs.GetInt("Take"));
		World.Seconds(0.2f);
		Assert.Equal("title", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("Stage_1-5") + PlayerPrefs.GetInt("mission3") + PlayerPrefs.GetInt("Take"));
	}

	/// <summary>
	/// Builds a story scene that types story_1 with a mes_spd of 0.05. The scene also holds a
	/// staff_wall, and a hidden credits child sits under the message.
	/// </summary>
	static UI_message Story(bool crank_up)
	{
		World.Load("Stage_1-1_S");
		var m = World.Add<UI_message>("message");
		m.message = World.Add<Text>("text");
		m.mes = "story_1"; m.mes_spd = 0.05f; m.crank_up = crank_up;
		World.Add<staff_wall>("staff_wall");
		World.Add<Text>("credits", m).gameObject.SetActiveRecursively(false);
		return m;
	}

	[Fact]
	public void J9_story_types_each_segment_then_changes_scene()
	{
		var m = Story(false);
		World.Seconds(0.3f);
		Assert.Equal("Hello", m.message.text);
		// The voice is one of two clips. World.Load seeds Random with 1, but the test accepts
		// either clip.
		Assert.Contains(World.Playing(SoundManager.Instance.VoiceSource), new[] { "voice18", "voice19" });
		World.Seconds(1);
		Assert.Equal("World", m.message.text);
		World.Seconds(1);
		// After the last segment the scene moves from Stage_1-1_S to Stage_1-1.
		Assert.Equal("Stage_1-1", Application.loadedLevelName);
	}

	[Fact]
	public void J9_story_with_crank_up_shows_its_children_and_ends()
	{
		var m = Story(true);
		World.Seconds(2.3f);
		Assert.Equal("Stage_1-1_S", Application.loadedLevelName);
		// Unity's == reports a destroyed object as null, so the message object is gone once its
		// credits child shows.
		Assert.NotNull(GameObject.Find("credits"));
		Assert.True(m == null);
	}

	[Fact]
	public void J10_staff_wall_changes_scene_or_speeds_time()
	{
		World.Load("Stage_1-1_S");
		var player = World.Player().gameObject;
		var wall = World.Add<staff_wall>("staff_wall");
		wall.time_hard = true;
		// With time_hard set, the player's contact triples the time scale, and leaving restores
		// it.
		wall.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		Assert.Equal(3f, Time.timeScale);
		wall.SendMessage("OnCollisionExit2D", new Collision2D(player));
		Assert.Equal(1f, Time.timeScale);
		wall.time_hard = false;
		wall.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		// With time_hard cleared, the level changes after 48 frames and by 51 frames.
		World.Seconds(0.96f);
		Assert.Equal("Stage_1-1_S", Application.loadedLevelName);
		World.Seconds(0.06f);
		Assert.Equal("Stage_1-1", Application.loadedLevelName);
	}

	[Fact]
	public void J11_resets_music_and_start_sound()
	{
		var sm = World.Load("Stage_1-1");
		PlayerPrefs.SetInt("mission2", 3);
		PlayerPrefs.SetInt("Take", 3);
		World.Add<reset_object>("reset");
		var fps = World.Add<FPS>("fps");
		fps.msc = 2;
		var s = World.Add<Start_sound>("se");
		s.s = 4;
		Host.Run(1);
		// A default of 9 tells zeroed keys from deleted ones, so a sum of 0 means reset_object set
		// both keys to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("mission2", 9) + PlayerPrefs.GetInt("Take", 9));
		// FPS with msc 2 plays bgm2 and sets a 60 frame rate target. Start_sound plays se4 and
		// disables itself when it becomes invisible.
		Assert.Equal("bgm2", World.Playing(sm.BGMsource));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal("se4", World.Shots());
		s.SendMessage("OnBecameInvisible");
		Assert.False(s.enabled);
		// A second FPS with mute set stops the BGM after one frame.
		World.Add<FPS>("mute").mute = true;
		Host.Run(1);
		Assert.Null(World.Playing(sm.BGMsource));
	}
}

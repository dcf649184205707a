/*
 * Checks the closing chain of a movie: title entry, ending tally and ranking. Helpers build each
 * screen on a freshly loaded scene. The prefs movie_name_1 and Score_ALL_1 carry results from
 * screen to screen: the entry saves the title, the ending sums stage scores into Score_ALL_1, and
 * the ranking places and then clears both. Waits use World.Seconds, so times are counted in 0.02 s
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleEntryTests
{
	/// <summary>
	/// Builds Input_1 with the given title typed into the field, runs one frame, then sends
	/// Input_movie to submit it.
	/// </summary>
	static UI_input Entry(string title)
	{
		World.Load("Input_1");
		var ui = World.Add<UI_input>("input");
		ui.message = World.Add<Text>("message");
		ui.inputField = World.Add<InputField>("InputField", ui);
		ui.inputField.text = title;
		ui.y_n = "input_y_n"; ui.go_to_ED = "input_go_to_ED"; ui.yarinaoshi = "input_yarinaoshi";
		ui.mes_spd = 0.02f;
		Host.Run(1);
		ui.SendMessage("Input_movie");
		return ui;
	}

	[Fact]
	public void J13_title_entry_saves_the_title_confirms_with_Y_and_loads_the_ending()
	{
		var ui = Entry("My Movie");
		// The title is saved at once and the input field is hidden before any line is typed.
		Assert.Equal("My Movie", PlayerPrefs.GetString("movie_name_1"));
		Assert.Null(GameObject.Find("InputField"));
		// After 0.62 s the line reads "Title: My Movie", and 1.2 s later the Y/N prompt appears. Y
		// brings the closing line, and Ending_1 loads about 1 s after that.
		World.Seconds(0.62f);
		Assert.Equal("Title: My Movie", ui.message.text);
		Assert.Contains(World.Playing(SoundManager.Instance.VoiceSource), new[] { "voice18", "voice19" });
		World.Seconds(1.2f);
		Assert.Equal("Is this right? Y/N", ui.message.text);
		World.Press("Y", 1);
		World.Seconds(0.82f);
		Assert.Equal("Then My Movie it is.", ui.message.text);
		World.Seconds(0.2f);
		Assert.Equal("Ending_1", Application.loadedLevelName);
	}

	[Fact]
	public void J13_an_empty_title_is_NoTitle_and_N_opens_the_input_again()
	{
		var ui = Entry("");
		// An empty title is saved as NoTitle. N after the prompt shows the retry line, reopens the
		// field and stays in Input_1.
		Assert.Equal("NoTitle", PlayerPrefs.GetString("movie_name_1"));
		World.Seconds(2);
		World.Press("N", 1);
		World.Seconds(1.2f);
		Assert.Equal("Type the title again.", ui.message.text);
		Assert.NotNull(GameObject.Find("InputField"));
		Assert.Equal("Input_1", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds Ending_1 with two stage scores, mission1 set, a saved title and rank thresholds from
	/// 100 to 700. Entries 0 and 2 of image_sp are null.
	/// </summary>
	static UI_ED_1 Ending(int stage1, int stage2)
	{
		World.Load("Ending_1");
		PlayerPrefs.SetInt("Stage_1-1", stage1);
		PlayerPrefs.SetInt("Stage_1-2", stage2);
		PlayerPrefs.SetInt("mission1", 4);
		PlayerPrefs.SetString("movie_name_1", "My Movie");
		var ed = World.Add<UI_ED_1>("ending");
		ed.stage_Langth = 1; ed.stage_Name = "Stage_1-"; ed.stage_num = 1; ed.stg_score = new int[2];
		ed.message = World.Add<Text>("message");
		ed.image = World.Add<Image>("image");
		ed.image_sp = new[] { null, new Sprite(), null, new Sprite() };
		ed.mes = "ending_1"; ed.change_mes = 0.5f;
		ed.rank = new[] { 100, 200, 300, 400, 500, 600, 700 };
		ed.message_rank = World.Add<Text>("rank");
		SoundManager.Instance.PlayBGM(0);
		return ed;
	}

	[Fact]
	public void J14_ending_fills_the_scores_ranks_and_loads_the_ranking()
	{
		var ed = Ending(100, 250);
		Host.Run(1);
		Assert.Equal("The movie My Movie", ed.message.text);
		// Score_ALL_1 is the sum of the stage scores, 100 + 250 = 350, stored on the first frame.
		Assert.Equal(350, PlayerPrefs.GetInt("Score_ALL_1"));
		World.Seconds(0.5f);
		// Each change_mes of 0.5 s brings the next line: the stage lines use font size 26 and the
		// total uses 36. Stage 1 shows sprite 1, and at stage 2 the image turns transparent.
		Assert.Equal("Stage 1 drew 100 people", ed.message.text);
		Assert.Equal(26, ed.message.fontSize);
		Assert.Same(ed.image_sp[1], ed.image.sprite);
		World.Seconds(0.5f);
		Assert.Equal("Stage 2 drew 250 people", ed.message.text);
		Assert.Equal(0f, ed.image.color.a);
		World.Seconds(0.5f);
		Assert.Equal("In all 350 people", ed.message.text);
		Assert.Equal(36, ed.message.fontSize);
		World.Seconds(0.5f);
		// 350 is above 300 and not above 400, which gives B with se9, and the BGM stops.
		Assert.Equal("B", ed.message_rank.text);
		Assert.Equal("se9", World.Shots());
		Assert.Null(World.Playing(SoundManager.Instance.BGMsource));
		World.Seconds(0.9f);
		Assert.Equal("Ending_1", Application.loadedLevelName);
		World.Seconds(0.2f);
		Assert.Equal("Ranking_1", Application.loadedLevelName);
		// Leaving clears the stage and mission prefs but keeps Score_ALL_1 for the ranking screen.
		Assert.Equal(0, PlayerPrefs.GetInt("Stage_1-2") + PlayerPrefs.GetInt("mission1"));
		Assert.Equal(350, PlayerPrefs.GetInt("Score_ALL_1"));
	}

	[Fact]
	public void J14_ending_rank_letter_at_and_below_the_thresholds()
	{
		// stage2 is 0, so the total equals stage1. A total equal to a threshold keeps the lower
		// letter: 100 gives F and 300 gives C.
		foreach (var (total, letter, sound) in new[] { (50, "F", "se7"), (100, "F", "se7"), (300, "C", "se8"), (301, "B", "se9"), (701, "S", "se12") })
		{
			var ed = Ending(total, 0);
			World.Seconds(2.1f);
			Assert.Equal(letter, ed.message_rank.text);
			Assert.Equal(sound, World.Shots());
		}
	}

	static UI_ranking Ranking()
	{
		var r = World.Add<UI_ranking>("ranking");
		r.ranking_level = World.Add<Text>("level");
		r.ranking_name = World.Add<Text>("name");
		Host.Run(1);
		return r;
	}

	[Fact]
	public void J15_ranking_puts_the_new_total_in_its_place_and_returns_to_title()
	{
		World.Load("Ranking_1");
		PlayerPrefs.SetInt("Score_ALL_1", 650);
		PlayerPrefs.SetString("movie_name_1", "My Movie");
		var r = Ranking();
		string[] level = r.ranking_level.text.Split('\n'), people = r.ranking_name.text.Split('\n');
		// With no saved ranking, the rows fall in steps of 100 from 1000. 650 goes into fifth
		// place in magenta and pushes the rest down, so the tenth row is 200.
		Assert.Equal(new[] { "1 Movie A ", "5 <color=magenta>My Movie </color>", "6 Movie E ", "10 Movie I " }, new[] { level[0], level[4], level[5], level[9] });
		Assert.Equal(new[] { "1000 people", "<color=magenta>650 people</color>", "200 people" }, new[] { people[0], people[4], people[9] });
		Assert.Equal("1000;900;800;700;650;600;500;400;300;200;", PlayerPrefs.GetString("ranking"));
		Assert.StartsWith("Movie A|Movie B|", PlayerPrefs.GetString("ranking_name"));
		// Both the new total and the title pref are cleared once the entry is placed.
		Assert.Equal(0, PlayerPrefs.GetInt("Score_ALL_1"));
		Assert.Equal("", PlayerPrefs.GetString("movie_name_1"));
		// A Jump right away keeps the scene, and Fire1 after 5 s returns to title.
		World.Press("Jump", 1);
		Assert.Equal("Ranking_1", Application.loadedLevelName);
		World.Seconds(5);
		World.Press("Fire1", 1);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void J15_a_saved_ranking_is_shown_in_place_of_the_defaults()
	{
		World.Load("Ranking_1");
		PlayerPrefs.SetString("ranking", "50;40;30;20;10;5;4;3;2;1;");
		PlayerPrefs.SetString("ranking_name", "a|b|c|d|e|f|g|h|i|j|");
		// No Score_ALL_1 is saved, so the saved rows show as stored and no row is highlighted.
		var r = Ranking();
		Assert.StartsWith("1 a \n2 b \n", r.ranking_level.text);
		Assert.StartsWith("50 people\n40 people\n", r.ranking_name.text);
		Assert.DoesNotContain("magenta", r.ranking_level.text);
	}
}

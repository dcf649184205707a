// The host's part, as Unity would do it: builds in code the scenes "logo", "title" and
// "Ranking_<n>", loads "logo" and runs one frame for each line of standard input. A line names the
// inputs held in it (right left up down jump fire pouse y n); a leading number N holds them for N
// frames. It prints each Debug.Log line, "scene: NAME" on every load and "NAME: TEXT" for every UI
// Text whose text changed. Other scenes load empty.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static readonly Dictionary<string, (string, float)> inputs = new Dictionary<string, (string, float)>
	{
		["right"] = ("Horizontal", 1), ["left"] = ("Horizontal", -1), ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1),
		["jump"] = ("Jump", 1), ["fire"] = ("Fire1", 1), ["pouse"] = ("Pouse", 1), ["y"] = ("Y", 1), ["n"] = ("N", 1),
	};
	static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();

	static void Main()
	{
		Host.SceneLoaded = Build;
		Application.LoadLevel("logo");
		Host.Run(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			int frames = 1;
			if (words.Count > 0 && int.TryParse(words[0], out frames)) words.RemoveAt(0);
			else frames = 1;
			Input.ReleaseAll();
			foreach (string word in words)
				if (inputs.TryGetValue(word, out var input)) Input.Hold(input.Item1, input.Item2);
			for (int i = 0; i < frames; i++)
			{
				Host.Run(1);
				PrintTexts();
			}
		}
	}

	static void PrintTexts()
	{
		foreach (Text t in new List<Text>(texts.Keys))
			if (t != null && t.text != texts[t])
			{
				texts[t] = t.text;
				Console.WriteLine(t.name + ": " + t.text);
			}
	}

	static Text NewText(string name)
	{
		Text t = new GameObject(name).AddComponent<Text>();
		texts[t] = t.text;
		return t;
	}

	static void Build(string scene)
	{
		Console.WriteLine("scene: " + scene);
		texts.Clear();
		if (scene == "logo")
		{
			var logo = new GameObject("logo");
			logo.AddComponent<SpriteRenderer>().sprite = new Sprite();
			logo.AddComponent<Surf_rogo>().start = "title";
		}
		else if (scene == "title")
		{
			var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
			sound.BGM = Clips("bgm", 1);
			sound.SE = Clips("se", 20);
			sound.Voice = Clips("voice", 20);
			new GameObject("FPS").AddComponent<FPS>().msc = 0;
			var title = new GameObject("Canvas").AddComponent<UI_title>();
			title.text = NewText("text");
			title.title = NewText("title");
			title.image = new GameObject("image").AddComponent<Image>();
			title.image_in = new[] { new Sprite { name = "movie1" }, new Sprite { name = "movie2" }, new Sprite { name = "movie3" } };
			title.stage_name_rimit = 3;
			title.rimit = 0.2f;
		}
		else if (scene.StartsWith("Ranking_"))
		{
			var ranking = new GameObject("Canvas").AddComponent<UI_ranking>();
			ranking.ranking_level = NewText("ranking_level");
			ranking.ranking_name = NewText("ranking_name");
			ranking.stage_num = int.Parse(scene.Substring(8));
		}
	}

	// Blank placeholders: no sound is played here.
	static AudioClip[] Clips(string kind, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip(kind + i);
		return clips;
	}
}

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
		var sm = World.Load("title");
		sm.SE[2] = null;
		PlayerPrefs.SetInt("Take", 3);
		PlayerPrefs.SetInt("Stage_1-2", 500);
		var t = World.Texts(2);
		var ui = t[0].With<UI_title>();
		ui.text = t[0]; ui.title = t[1]; ui.image = t[0].With<Image>();
		ui.image_in = new[] { new Sprite(), new Sprite(), new Sprite() };
		ui.stage_name_rimit = 3; ui.rimit = 0.2f;
		World.Seconds(0.3f);
		Assert.Equal(0, PlayerPrefs.GetInt("Take", 9) + PlayerPrefs.GetInt("Stage_1-2", 9));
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
		World.Press("Jump", 1);
		Assert.Equal("se10", World.Playing(sm.SEsource));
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
		SoundManager.Instance.PlayBGM(1);
		SoundManager.Instance.PlaySE(3);
		SoundManager.Instance.PlayVoice(4);
		SoundManager.Instance.PlaySE(99);
		Assert.Equal("bgm1", World.Playing(sm.BGMsource));
		Assert.True(sm.BGMsource.loop);
		Assert.Equal("se3", World.Playing(sm.SEsource));
		Assert.Equal(0.5f, sm.SEsource.volume);
		Assert.Equal("voice4", World.Playing(sm.VoiceSource));
		sm.volume.Mute = true;
		Host.Run(1);
		Assert.True(sm.BGMsource.mute && sm.SEsource.mute && sm.VoiceSource.mute);
		SoundManager.Instance.StopBGM();
		Assert.Null(World.Playing(sm.BGMsource));
	}
}

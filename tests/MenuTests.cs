using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs, started as the player starts them.</summary>
public class MenuTests
{
	static UIControllerMenu Menu { get { return GameObject.Find("UI").GetComponent<UIControllerMenu>(); } }

	[Fact]
	public void Start_reaches_the_main_menu_with_its_music_and_ad()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Assert.NotNull(GameObject.Find("MainDriver").GetComponent<Main>());
		AudioSource music = GameObject.FindWithTag("MainMenuSound").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop && !music.mute);
		Assert.Equal("zloop", music.clip.name);
		Assert.Equal("Fionna", PlayerPrefs.GetString("SelectedGame"));
		Assert.Equal(0, PlayerPrefs.GetInt("FionaSound", -1));
		Assert.Equal("advertisements", GameObject.Find("UI").GetComponent<PlayHaven.PlayHavenContentRequester>().placement);
		Assert.True(Menu.m_UIpanelMainMenu.gameObject.activeSelf);
		Assert.Empty(Debug.s_errors);
	}
}

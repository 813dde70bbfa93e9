/*
 * Starts from prefs holding Easy and Survival records but no Version key. It checks start-up,
 * music, and which scene each menu button loads, restarting when a test needs the main menu again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndMenu : Game
{
	public StartAndMenu() : base("Easy 500", "Survival 900") { }

	[Fact]
	public void StartClearsOldRecordsOnceSignsInAndPlaysMusic()
	{
		string shown = Do("show");
		Assert.Contains("scene 0", shown);
		Assert.Contains("music playing", shown);
		Assert.Contains("button Button (9): SoundOff2", shown);
		Assert.False(PlayerPrefs.HasKey("Easy"));
		Assert.False(PlayerPrefs.HasKey("Survival"));
		Assert.Equal(1, PlayerPrefs.GetInt("Version"));
		Assert.True(Social.localUser.authenticated);

		// A record saved after start survives further menu visits, so the clearing happens only at
		// start.
		PlayerPrefs.SetInt("Easy", 700);
		Do("tap Options", "tap Back", "tap Play", "tap Back", "run 1");
		Assert.Equal(700, PlayerPrefs.GetInt("Easy"));
		Assert.Single(Host.Objects, go => go.GetComponent<AdvertisementHandler>() != null);
	}

	[Fact]
	public void MutedMusicStaysOffWithThePlayIcon()
	{
		PlayerPrefs.SetInt("musicOn", 0);
		Program.Start(prefs);
		string shown = Do("show");
		Assert.Contains("music stopped", shown);
		Assert.Contains("button Button (9): SoundOn2", shown);
	}

	[Fact]
	public void EachButtonLoadsItsScene()
	{
		Assert.Contains("scene 8", Do("tap Options", "show"));
		Assert.Contains("scene 0", Do("tap Back", "show"));
		Assert.Contains("scene 1", Do("tap Tutorial", "show"));
		// Easy to Survival load scenes 3 to 7 in order. Each pass restarts because tapping a level
		// leaves the level select.
		foreach (var button in new[] { "Easy", "Medium", "Hard", "Insane", "Survival" }.Select((name, i) => new { name, scene = i + 3 })) {
			Program.Start(prefs);
			Assert.Contains("scene 2", Do("tap Play", "show"));
			Assert.Contains("scene " + button.scene, Do("tap " + button.name, "show"));
		}
		// After Survival, scene 7 has no Play button.
		Assert.Contains("no button Play here", Do("tap Play"));
	}
}

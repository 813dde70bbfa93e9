/*
 * Tests the main-menu and options buttons. Each option toggle is stored by adding a PlayerPrefs
 * key and cleared by deleting it, so the default state is the key's absence, and returning to
 * Options reads the state back. The music icon, leaderboard sign-in and Quit are covered too. Quit
 * runs the game in a child process because it ends the process it runs in.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuButtons : Game
{
	public MenuButtons() : base("Version 1") { }

	[Fact]
	public void OptionsToggleAndKeepTheirState()
	{
		Assert.Equal(new[] { "controlBtn: TILT", "muteOrPlay: MUTE", "muteOrPlayFX: MUTE" }, Lines(Do("tap Options", "show"), "text "));
		string shown = Do("tap controlBtn", "tap muteOrPlay", "tap muteOrPlayFX", "show");
		Assert.Equal(new[] { "controlBtn: TOUCH", "muteOrPlay: PLAY", "muteOrPlayFX: PLAY" }, Lines(shown, "text "));
		Assert.Contains("music stopped", shown);
		Assert.True(PlayerPrefs.HasKey("changeTheControlls") && PlayerPrefs.HasKey("musicOn") && PlayerPrefs.HasKey("soundFx"));

		shown = Do("tap Back", "tap Options", "show");
		Assert.Equal(new[] { "controlBtn: TOUCH", "muteOrPlay: PLAY", "muteOrPlayFX: PLAY" }, Lines(shown, "text "));
		Assert.Contains("music stopped", shown);
		shown = Do("tap controlBtn", "tap muteOrPlay", "tap muteOrPlayFX", "show");
		Assert.Equal(new[] { "controlBtn: TILT", "muteOrPlay: MUTE", "muteOrPlayFX: MUTE" }, Lines(shown, "text "));
		Assert.Contains("music playing", shown);
		Assert.False(PlayerPrefs.HasKey("changeTheControlls") || PlayerPrefs.HasKey("musicOn") || PlayerPrefs.HasKey("soundFx"));
	}

	[Fact]
	public void MusicIconStopsAndStartsOneLastingMusic()
	{
		string shown = Do("tap Button (9)", "show");
		Assert.Contains("music stopped", shown);
		Assert.Contains("button Button (9): SoundOn2", shown);
		// Leaving for the level select and coming back restarts the music but must leave a single
		// BackMusic object, not one per menu load.
		shown = Do("tap Button (9)", "tap Play", "tap Back", "show");
		Assert.Contains("music playing", shown);
		Assert.Contains("button Button (9): SoundOff2", shown);
		Assert.Single(Host.Objects, go => go.tag == "BackMusic");
	}

	[Fact]
	public void LeaderboardShowsTheSurvivalBoardSigningInFirst()
	{
		// Sign-in, at start or from the button, posts the saved survival best and no made-up score.
		string board = "[Play Games] leaderboard " + BlockResources.leaderboard_survivors_hall_of_fame + ": ";
		// The first pass runs with no saved Survival best, the second after saving 900 and
		// restarting on the same prefs.
		foreach (string best in new[] { "no score yet", "your best 900" }) {
			Assert.Contains(board + best, Do("tap Leaderboard"));

			// Clearing Social.Active and activating Play Games again leaves the local user signed
			// out, so the tap must sign in before it shows the board.
			Social.Active = null;
			PlayGamesPlatform.Activate();
			Assert.False(Social.localUser.authenticated);
			Assert.Contains(board + best, Do("tap Leaderboard"));
			Assert.True(Social.localUser.authenticated);

			PlayerPrefs.SetInt("Survival", 900);
			Program.Start(prefs);
		}
	}

	[Fact]
	public void QuitEndsTheProcess()
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process game = Process.Start(start)) {
			// The show after Quit must print nothing containing scene, which shows that the
			// process ended before reading it. Closing input ends the stream either way.
			game.StandardInput.Write("tap Quit\nshow\n");
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			Assert.True(game.WaitForExit(60000));
			Assert.Equal(0, game.ExitCode);
			Assert.DoesNotContain("scene", output);
		}
	}
}

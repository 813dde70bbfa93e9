/*
 * Plays levels through Do and checks the live scene: the ball named Body, the Ground-tagged
 * blocks, the lightning LineRenderer and the PlayerPrefs bests. SteerOff and TiltToTheBlocks are
 * play loops that step 0.02 s at a time. Several tests call Program.Start on the same prefs file
 * mid-test, so options and scores saved so far carry into the restarted game.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Levels : Game
{
	public Levels() : base("Version 1") { }

	static LineRenderer Bolt() { return Host.Objects.Select(go => go.GetComponent<LineRenderer>()).First(l => l != null); }

	static Renderer HitBlock() { return GameObject.FindGameObjectsWithTag("Ground").Select(b => b.GetComponent<Renderer>()).Single(r => r.material.mainTexture != null); }

	[Fact]
	public void FingerPullsTheBallWithLightningUntilTiltIsChosen()
	{
		Do("tap Play", "tap Easy", "touch 700 640", "run 0.5");
		Vector3 finger = Camera.main.ScreenToWorldPoint(new Vector3(700, 640, Camera.main.nearClipPlane + 2));
		Assert.True(Ball().x > 0.1f);
		// With touch control the bolt runs from the touched world point, at the near clip plane
		// plus 2, to the ball at point 14.
		Assert.Equal(finger, Bolt().GetPosition(0));
		Assert.Equal(Ball(), Bolt().GetPosition(14));
		Do("release", "run 0.1");
		Assert.Equal(new Vector3(-100, -100, -100), Bolt().GetPosition(0));

		Program.Start(prefs);
		// After tapping controlBtn the same touch leaves the ball at exactly x 0, while tilt -1
		// moves it left.
		Do("tap Options", "tap controlBtn", "tap Back", "tap Play", "tap Easy", "touch 700 640", "run 0.5");
		Assert.Equal(0, Ball().x);
		Do("tilt -1", "run 0.5");
		Assert.True(Ball().x < -0.1f);
	}

	[Fact]
	public void BouncesPlayAClipAndColourTheBlockByItsHits()
	{
		Do("tap Play", "tap Easy");
		AudioSource audio = GameObject.Find("Body").GetComponent<AudioSource>();
		var textures = new List<string>();
		// The loop takes at most 600 steps of 0.02 s, 12 s of play. A texture is added only when
		// it differs from the last one, so one block seen over many frames counts once.
		for (int i = 0; i < 600 && textures.Count < 6; i++) {
			Do("run 0.02");
			string texture = GameObject.FindGameObjectsWithTag("Ground").Select(b => b.GetComponent<Renderer>().material.mainTexture).Where(t => t != null).Select(t => t.name).SingleOrDefault();
			if (texture != null && texture != textures.LastOrDefault()) textures.Add(texture);
		}
		Assert.Equal(new[] { "yellow", "green", "lightBlue", "Blue", "Pink", "Grey" }, textures);
		Assert.Contains(audio.lastOneShot.name, new[] { "bounce1", "bounce2", "bounce3" });

		Program.Start(prefs);
		// With effects muted the ball still colours the block but plays no clip.
		Do("tap Options", "tap muteOrPlayFX", "tap Back", "tap Play", "tap Easy", "run 1.5");
		Assert.Equal("yellow", HitBlock().material.mainTexture.name);
		Assert.Null(GameObject.Find("Body").GetComponent<AudioSource>().lastOneShot);
	}

	// Steers hard to the right until the run has ended, then returns what the screen showed.
	string SteerOff(string level)
	{
		Do("tap Play", "tap " + level, "touch 720 640");
		// Runs up to 1000 steps of 0.02 s, 20 s, and stops as soon as a banner line appears.
		for (int i = 0; i < 1000 && Lines(Do("show"), "banner ").Length == 0; i++) Do("run 0.02");
		return Do("show");
	}

	[Fact]
	public void FallingEndsTheRunAndKeepsOnlyAHigherBest()
	{
		string end = SteerOff("Easy");
		Assert.True(Ball().y < -10);
		Assert.Equal(new[] { "NewHighScoreText(Clone)" }, Lines(end, "banner "));
		int score = int.Parse(Lines(end, "text FinalScore(Clone): ").Single());
		Assert.Equal(score, Label(end));
		// The best is written about 2 s after the banner: the level still shows at 1.9 s and the
		// level select at 2 s.
		Assert.False(PlayerPrefs.HasKey("Easy"));
		Assert.Contains("scene 3", Do("run 1.9", "show"));
		Assert.Contains("scene 2", Do("run 0.1", "show"));
		Assert.Equal(score, PlayerPrefs.GetInt("Easy"));

		PlayerPrefs.SetInt("Easy", 99999);
		Program.Start(prefs);
		// A saved 99999 beats the run, so the plain game-over banner shows and the saved value
		// stays.
		Assert.Equal(new[] { "GameOverText(Clone)" }, Lines(SteerOff("Easy"), "banner "));
		Do("run 2");
		Assert.Equal(99999, PlayerPrefs.GetInt("Easy"));

		Program.Start(prefs);
		Do("tap Tutorial", "touch 720 640", "run 6");
		Assert.Contains("scene 0", Do("show"));
		Assert.True(PlayerPrefs.HasKey("TUTORIALDONE"));
	}

	/// <summary>
	/// Reads the private xDimension field of the block's RepositionCube by reflection.
	/// </summary>
	static int Spread(GameObject block) { return (int)typeof(RepositionCube).GetField("xDimension", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(block.GetComponent<RepositionCube>()); }

	// Tilts the phone toward the next block, as a player would, for that many frames or until the run ends.
	void TiltToTheBlocks(int frames)
	{
		for (int i = 0; i < frames && Object.FindObjectOfType<ScoreScreen>().isAlive; i++) {
			GameObject next = GameObject.FindGameObjectsWithTag("Ground").Where(b => b.transform.position.z > Ball().z).OrderBy(b => b.transform.position.z).FirstOrDefault();
			// Steers toward the next block's x, damped by sideways speed. A block 3 to the right
			// at velocity x 1 gives 0.4*3 - 0.2*1 = 1.0. The value is clamped to [-1, 1] and
			// printed with the invariant culture, so the command always uses a dot.
			float tilt = next == null ? 0 : 0.4f * (next.transform.position.x - Ball().x) - 0.2f * GameObject.Find("Body").GetComponent<Rigidbody>().velocity.x;
			Do("tilt " + System.Math.Max(-1, System.Math.Min(1, tilt)).ToString(System.Globalization.CultureInfo.InvariantCulture), "run 0.02");
		}
	}

	[Fact]
	public void SurvivalChangesTheSpreadEveryFiveSecondsAndPostsTheBest()
	{
		Do("tap Options", "tap controlBtn", "tap Back", "tap Play", "tap Survival", "run 0.1");
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Ground");
		int first = Spread(blocks[0]);
		Assert.All(blocks, b => Assert.Equal(first, Spread(b)));
		// 0.1 s plus 240 steps of 0.02 s is 4.9 s, before the five-second change. Ten more steps
		// reach 5.1 s, after it.
		TiltToTheBlocks(240);
		Assert.Equal(first, Spread(blocks[0]));
		TiltToTheBlocks(10);
		Assert.NotEqual(first, Spread(blocks[0]));
		Assert.All(blocks, b => Assert.Equal(Spread(blocks[0]), Spread(b)));

		TiltToTheBlocks(10000);
		string end = Do("run 5", "show");
		Assert.Contains("scene 2", end);
		int best = PlayerPrefs.GetInt("Survival");
		Assert.True(best > 100);
		Assert.Contains("text SurvivalBest: " + best, end);
		Assert.Contains("your best " + best, Do("tap Back", "tap Leaderboard"));
	}

	[Fact]
	public void LevelSelectShowsEachSavedBest()
	{
		PlayerPrefs.SetInt("Easy", 120);
		PlayerPrefs.SetInt("Insane", 300);
		string shown = Do("tap Play", "show");
		Assert.Equal(new[] { "EasyBest: 120", "MediumBest: NO SCORE", "HardBest: NO SCORE", "InsaneBest: 300", "SurvivalBest: NO SCORE" }, Lines(shown, "text "));
	}
}

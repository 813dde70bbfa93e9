/*
 * Pins down level rules by setting scene state directly and stepping single frames: where a
 * bounced block is placed, how the score label is derived, and when a score counts as a new best.
 */
using UnityEngine;
using Xunit;

public class Rules : Game
{
	public Rules() : base("Version 1") { }

	// Lifts the ball to y 50 and puts a block under it: the bounce places that block ahead.
	static Vector3 BounceHigh()
	{
		// The ball goes to y 50 with the second Ground block just under it, so a single frame
		// makes the ball bounce.
		GameObject ball = GameObject.Find("Body"), block = GameObject.FindGameObjectsWithTag("Ground")[1];
		ball.transform.position = new Vector3(0, 50, 10);
		block.transform.position = new Vector3(0, 49.5f, 10);
		Host.Frame();
		return block.transform.position;
	}

	[Theory]
	[InlineData("Tutorial", false, false)]
	[InlineData("Medium", false, false)]
	[InlineData("Hard", false, true)]
	[InlineData("Survival", true, false)]
	[InlineData("Survival", false, true)]
	public void BlocksGoAheadAtGroundHeightOrBesideTheBall(string level, bool ballAsGround, bool besideTheBall)
	{
		Do(level == "Tutorial" ? "tap Tutorial" : "tap Play", "tap " + level, "run 0.1");
		RandomizadorSurvival survival = Object.FindObjectOfType<RandomizadorSurvival>();
		if (survival != null) survival.ballAsGround = ballAsGround;
		Vector3 placed = BounceHigh();
		Assert.Equal(Mathf.Round(GameObject.FindGameObjectWithTag("Spawner").transform.position.z), placed.z);
		// Ground height means y within 5 of 0, and beside the ball means within 5 of its y 50. In
		// Survival, ballAsGround true gives ground height and false gives beside the ball.
		Assert.InRange(placed.y, besideTheBall ? 45 : -5, besideTheBall ? 55 : 5);
	}

	[Fact]
	public void ScoreIsDistanceOverTenPlusBonusTimesTen()
	{
		Do("tap Play", "tap Easy", "run 1");
		ScoreScreen score = Object.FindObjectOfType<ScoreScreen>();
		score.bonusScore = 5;
		GameObject.Find("Body").transform.position = new Vector3(0, 1, 150);
		Host.Frame();
		// Ball z 150 and bonus 5 give (15 + 5) * 10 = 200. The expected value is recomputed from
		// the ball's z after the frame.
		Assert.Equal(Mathf.Round((Ball().z / 10 + 5) * 10), Label(Do("show")));
	}

	[Theory]
	[InlineData("Easy", 0, "GameOverText(Clone)")]
	[InlineData("Medium", -1, "NewHighScoreText(Clone)")]
	[InlineData("Hard", 1, "GameOverText(Clone)")]
	[InlineData("Insane", -1, "NewHighScoreText(Clone)")]
	[InlineData("Survival", 0, "GameOverText(Clone)")]
	public void OnlyAStrictlyHigherScoreIsANewBest(string level, int savedAbove, string banner)
	{
		int score = (int)Label(Do("tap Play", "tap " + level, "run 1", "show"));
		// A savedAbove of 0 ties the score and keeps the game-over banner. A savedAbove of -1
		// makes the run higher by one, so it becomes the new best. The 2.1 s run passes the save
		// delay.
		PlayerPrefs.SetInt(level, score + savedAbove);
		Object.FindObjectOfType<ScoreScreen>().killMe();
		Assert.Equal(new[] { banner }, Lines(Do("show"), "banner "));
		Do("run 2.1");
		Assert.Equal(System.Math.Max(score, score + savedAbove), PlayerPrefs.GetInt(level));
	}
}

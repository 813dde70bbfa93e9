/*
 * Plays Easy for 7 s with empty prefs, since the class passes none to Game, and checks the ball,
 * score, bonus, blocks and camera together.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayLevel : Game
{
	[Fact]
	public void BallRollsAndBouncesWhileScoreAndCameraFollow()
	{
		string before = Do("tap Play", "tap Easy", "run 1", "show");
		Vector3 start = Ball();
		string after = Do("run 6", "show");
		ScoreScreen score = Object.FindObjectOfType<ScoreScreen>();

		Assert.Contains("scene 3", after);
		Assert.True(Ball().z > start.z + 50);
		Assert.True(score.isAlive);
		Assert.True(score.bonusScore > 1);
		Assert.True(Label(after) > Label(before));
		Assert.Contains(Lines(after, "text scoreText(Clone): "), t => t.StartsWith("AIR TIME "));
		Assert.Contains(Lines(after, "text scoreText(Clone): "), t => t == "60");
		Assert.Contains(GameObject.FindGameObjectsWithTag("Ground"), block => block.transform.position.z > Ball().z);
		// The camera trails the ball by 7 to 10 units in z.
		Assert.InRange(Camera.main.transform.position.z, Ball().z - 10, Ball().z - 7);
	}
}

/*
 * Tests the level-select interstitial ad and the Storm lightning. The ad test plays menu commands
 * through Do and reads the printed ad lines. It then sets the static FailLoads flag and restarts
 * to check the fallback network. The storm test builds a Storm directly and counts redraws of its
 * first ray with Redraws, across stop, move and restart.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsAndStorm : Game
{
	public AdsAndStorm() : base("Version 1") { }

	const string Audience = "[Audience Network] interstitial YOUR_PLACEMENT_ID shown", Google = "[Google Mobile Ads] interstitial YOUR_AD_UNIT_ID shown";

	[Fact]
	public void OneLastingHandlerShowsAnAdOnTheLevelSelectEveryEightMinutes()
	{
		string first = Do("tap Play");
		Assert.Single(Regex.Matches(first, Regex.Escape(Audience)));
		// Menu hops and 470 s of run time after the first ad give no second ad. Another 15 s, 485
		// s in all, does give one, which brackets an eight-minute period.
		Assert.DoesNotContain(Audience, Do("tap Back", "tap Options", "tap Back", "tap Play", "tap Back", "run 470", "tap Play"));
		Assert.Single(Host.Objects, go => go.GetComponent<AdvertisementHandler>() != null);
		Assert.Contains(Audience, Do("tap Back", "run 15", "tap Play"));

		// This is set before Program.Start, and the Game constructor clears it again for the next
		// test.
		AudienceNetwork.InterstitialAd.FailLoads = true;
		Program.Start(prefs);
		string fallback = Do("tap Play");
		Assert.Contains(Google, fallback);
		Assert.DoesNotContain(Audience, fallback);
	}

	static LineRenderer[] Rays() { return Host.Objects.Select(go => go.GetComponent<LineRenderer>()).Where(l => l != null).ToArray(); }

	// How often the rays' second point changed over that many seconds.
	static int Redraws(float seconds)
	{
		int changes = 0;
		Vector3 last = Rays()[0].GetPosition(1);
		// The frame count is derived from Time.deltaTime, so the result covers that much game time
		// whatever the frame length. Only point 1 of ray 0 is watched.
		for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime); i++) {
			Host.Frame();
			if (!Rays()[0].GetPosition(1).Equals(last)) changes++;
			last = Rays()[0].GetPosition(1);
		}
		return changes;
	}

	[Fact]
	public void TimedLightningRedrawsStopsAndRestarts()
	{
		Vector3 start = new Vector3(0, 0, 0), end = new Vector3(0, 10, 0);
		Storm storm = new Storm(start, end, 2, 10);
		storm.playStorm(10);
		Assert.Equal(4, Rays().Length);
		Assert.All(Rays(), ray => Assert.Equal(start, ray.GetPosition(0)));
		Assert.All(Rays(), ray => Assert.Equal(end, ray.GetPosition(9)));
		Material material = Rays()[0].material;
		Assert.Equal(10, Redraws(1));
		Assert.Same(material, Rays()[0].material);

		storm.stopStorm();
		Assert.All(Rays(), ray => Assert.False(ray.gameObject.activeSelf));
		Assert.Equal(0, Redraws(1));

		Vector3 moved = new Vector3(5, 5, 5);
		storm.setStormPosition(moved, end);
		storm.restartStorm();
		Assert.All(Rays(), ray => Assert.True(ray.gameObject.activeSelf));
		Assert.All(Rays(), ray => Assert.Equal(moved, ray.GetPosition(0)));
		Assert.Equal(10, Redraws(1));
	}
}

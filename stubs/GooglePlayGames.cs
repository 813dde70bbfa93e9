// Stand-in for the Play Games plug-in (GooglePlayGames): a sign-in service that signs the player in
// at once, keeps the best score per leaderboard and prints a leaderboard when it is opened.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		bool signedIn;

		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		/// <summary>Makes Play Games the active social platform, with a new session when it was not.</summary>
		public static void Activate()
		{
			if (Social.Active != Instance) Social.Active = Instance = new PlayGamesPlatform();
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue(board, out old) || score > old) best[board] = score;
			callback(true);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			long score;
			Console.WriteLine("[Play Games] leaderboard " + leaderboardId + ": " + (best.TryGetValue(leaderboardId, out score) ? "your best " + score : "no score yet"));
		}
	}
}

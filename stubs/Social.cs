// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms):
// the local user and score posts go through the active social platform; before a platform is
// activated no user is signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine
{
	public static class Social
	{
		// No platform: nobody can sign in and no score is posted.
		class None : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		}

		static ISocialPlatform active;

		public static ISocialPlatform Active { get { return active ?? (active = new None()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

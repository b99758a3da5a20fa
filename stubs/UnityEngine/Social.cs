// Stand-in for Unity's Social API (not the engine): a sign-in service that always signs in and keeps reported scores.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}

		public static ILocalUser localUser { get; private set; } = new LocalUser();
		internal static void Reset() { localUser = new LocalUser(); Scores.Clear(); }
		// The last score reported to each leaderboard (stand-in only).
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public static void ReportScore(long score, string board, Action<bool> callback) { Scores[board] = score; callback?.Invoke(true); }
		public static void ShowLeaderboardUI() { Debug.Log("ShowLeaderboardUI"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		bool completed { get; }
	}
}

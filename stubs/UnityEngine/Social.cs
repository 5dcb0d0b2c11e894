// Stand-in for Unity's Social API: a local game centre. Authenticate signs in a local player,
// achievements and the best score of each leaderboard are kept for the run, and the leaderboard UI
// prints the boards.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		static readonly SortedDictionary<string, long> boards = new SortedDictionary<string, long>();

		public static ILocalUser localUser { get { return user; } }

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new List<IAchievement>(achievements.Values).ToArray());
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated) achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
			callback(user.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (user.authenticated && (!boards.TryGetValue(board, out best) || score > best)) boards[board] = score;
			callback(user.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> board in boards) Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
		}

		internal static void Reset()
		{
			user = new LocalUser();
			achievements.Clear();
			boards.Clear();
		}
	}
}

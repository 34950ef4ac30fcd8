// Stand-in for Unity Social API: a plain sign-in (the local user authenticates at once); reports and UI requests are kept for a run to read.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, Offline }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		UserState state { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class UserProfile : IUserProfile
	{
		public UserProfile(string name, string id, UserState state)
		{
			userName = name; this.id = id; this.state = state;
		}
		public string userName { get; set; }
		public string id { get; set; }
		public UserState state { get; set; }
		public override string ToString() { return id + " - " + userName; }
	}

	public class LocalUser : UserProfile, ILocalUser
	{
		public LocalUser() : base("Player", "local-player", UserState.Online) { }
		public bool authenticated { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public class ScoreReport { public long score; public string board; }

		static ILocalUser user = new LocalUser();
		public static readonly List<ScoreReport> ReportedScores = new List<ScoreReport>();
		public static int AchievementsUIShown;
		public static int LeaderboardUIShown;

		static Social()
		{
			Host.Resetting += () =>
			{
				user = new LocalUser();
				ReportedScores.Clear();
				AchievementsUIShown = 0; LeaderboardUIShown = 0;
			};
		}

		public static ILocalUser localUser { get { return user; } }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			var list = new List<IUserProfile>();
			foreach (var id in userIDs ?? new string[0])
				list.Add(new UserProfile(id, id, UserState.Offline));
			if (callback != null) callback(list.ToArray());
		}

		/// <summary>
		/// In Unity the callback tells whether the platform accepted the score; here the report is
		/// always recorded, even when the local user is not signed in, and the callback only passes
		/// on the authenticated flag.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add(new ScoreReport { score = score, board = board });
			if (callback != null) callback(user.authenticated);
		}

		public static void ShowAchievementsUI() { AchievementsUIShown++; }
		public static void ShowLeaderboardUI() { LeaderboardUIShown++; }
	}
}

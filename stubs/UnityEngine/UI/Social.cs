// Stand-in for Unity Social API: a plain sign-in (the local user authenticates at once); reports and UI requests are kept for a run to read.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class UserProfile : IUserProfile
	{
		public UserProfile(string name, string id, bool friend, UserState state)
		{
			userName = name; this.id = id; isFriend = friend; this.state = state;
		}
		public string userName { get; set; }
		public string id { get; set; }
		public bool isFriend { get; set; }
		public UserState state { get; set; }
		public Texture2D image { get; set; }
		public override string ToString() { return id + " - " + userName; }
	}

	public class LocalUser : UserProfile, ILocalUser
	{
		public LocalUser() : base("Player", "local-player", false, UserState.Online) { friends = new IUserProfile[0]; }
		public bool authenticated { get; set; }
		public bool underage { get; set; }
		public IUserProfile[] friends { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) callback(true);
		}

		public void LoadFriends(Action<bool> callback)
		{
			if (callback != null) callback(authenticated);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public class ScoreReport { public long score; public string board; }
		public class ProgressReport { }

		static ILocalUser user = new LocalUser();
		public static readonly List<ScoreReport> ReportedScores = new List<ScoreReport>();
		public static readonly List<ProgressReport> ReportedProgress = new List<ProgressReport>();
		public static int AchievementsUIShown;
		public static int LeaderboardUIShown;

		static Social()
		{
			Host.Resetting += () =>
			{
				user = new LocalUser();
				ReportedScores.Clear(); ReportedProgress.Clear();
				AchievementsUIShown = 0; LeaderboardUIShown = 0;
			};
		}

		public static ILocalUser localUser { get { return user; } }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			var list = new List<IUserProfile>();
			foreach (var id in userIDs ?? new string[0])
				list.Add(new UserProfile(id, id, false, UserState.Offline));
			if (callback != null) callback(list.ToArray());
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add(new ScoreReport { score = score, board = board });
			if (callback != null) callback(user.authenticated);
		}

		public static void ShowAchievementsUI() { AchievementsUIShown++; }
		public static void ShowLeaderboardUI() { LeaderboardUIShown++; }
	}
}

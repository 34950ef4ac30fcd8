using UnityEngine;

/// <summary>
/// The platform's game services through UnityEngine.Social. Views sign in first when needed;
/// scores are sent only while signed in.
/// </summary>
public static class SocialPlayer
{
	public const string SCORE_BOARD = "leaderboard_points";
	public const string DISTANCE_BOARD = "leaderboard_distance";

	public static bool IsLogined
	{
		get { return Social.localUser.authenticated; }
	}

	public static void Login()
	{
		Social.localUser.Authenticate(null);
	}

	public static void OpenAchievements()
	{
		if (IsLogined)
			Social.ShowAchievementsUI();
		else
			Social.localUser.Authenticate(success => { if (success) Social.ShowAchievementsUI(); });
	}

	public static void OpenLeaderboards()
	{
		if (IsLogined)
			Social.ShowLeaderboardUI();
		else
			Social.localUser.Authenticate(success => { if (success) Social.ShowLeaderboardUI(); });
	}

	public static void ReportScore(int v)
	{
		Report(v, SCORE_BOARD);
	}

	public static void ReportDistance(int v)
	{
		Report(v, DISTANCE_BOARD);
	}

	static void Report(long value, string board)
	{
		if (IsLogined)
			Social.ReportScore(value, board, null);
	}
}

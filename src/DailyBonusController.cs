using System;
using UnityEngine;

/// <summary>
/// The daily bonus comes back a day after it was last taken (ticks saved as "dailyBonusTime").
/// </summary>
public static class DailyBonusController
{
	const string TIME_KEY = "dailyBonusTime";

	/// <summary>
	/// Time left to the next daily bonus; zero when it was never taken or is ready now.
	/// </summary>
	public static TimeSpan TimeSpan
	{
		get
		{
			long ticks;
			if (!long.TryParse(PlayerPrefs.GetString(TIME_KEY), out ticks))
				return System.TimeSpan.Zero;
			var left = new DateTime(ticks).AddDays(1) - DateTime.Now;
			return left > System.TimeSpan.Zero ? left : System.TimeSpan.Zero;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the player's actions per category since the current race started (RaceManager calls
/// Reset). Combo reports the combo level reached, so the best one is kept; the rest add up.
/// </summary>
public class UserActionsManager
{
	static UserActionsManager instance;

	public static UserActionsManager Instance
	{
		get { return instance ?? (instance = new UserActionsManager()); }
	}

	readonly Dictionary<UserActionCategory, float> counters = new Dictionary<UserActionCategory, float>();

	public void RegisterEvent(UserActionCategory category, float amount)
	{
		if (category == UserActionCategory.Combo)
			counters[category] = Mathf.Max(GetCount(category), amount);
		else
			counters[category] = GetCount(category) + amount;
	}

	public float GetCount(UserActionCategory category)
	{
		float value;
		return counters.TryGetValue(category, out value) ? value : 0f;
	}

	public void Reset()
	{
		counters.Clear();
	}
}

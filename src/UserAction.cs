using System;
using System.Collections.Generic;

/// <summary>
/// A goal for the level: reach amount in one category within a race.
/// </summary>
[Serializable]
public class UserAction
{
	public UserActionCategory category;
	public float amount;
	public float amountPerLevel;

	public bool IsReached(UserActionsManager manager)
	{
		return manager.GetCount(category) >= amount;
	}
}

/// <summary>
/// Level goals. GetActionFromPool picks one by the level (the same level always gets the same
/// goal) and raises its amount by amountPerLevel for each level above 1.
/// </summary>
[Serializable]
public class RandomUserActionsPool
{
	public List<UserAction> actions;

	public UserAction GetActionFromPool(int level)
	{
		if (actions == null || actions.Count == 0)
			return null;
		var pick = actions[new Random(level).Next(actions.Count)];
		return new UserAction
		{
			category = pick.category,
			amount = pick.amount + pick.amountPerLevel * (Math.Max(1, level) - 1),
			amountPerLevel = pick.amountPerLevel
		};
	}
}

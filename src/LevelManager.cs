using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's level, from 1, kept in the prefs beside the mission progress ("playerLevel").
/// </summary>
public class LevelManager
{
	const string LEVEL_KEY = "playerLevel";

	static LevelManager instance;

	public static LevelManager Instance
	{
		get { return instance ?? (instance = new LevelManager()); }
	}

	public int Level
	{
		get { return Mathf.Max(1, ObscuredPrefs.GetInt(LEVEL_KEY, 1)); }
	}

	/// <summary>
	/// Raises the level by one when the actions counted in this race reach the goal generated for
	/// the current level by the scene's TimeTrialSettings. The counters then start again, so one race
	/// gives one level at most.
	/// </summary>
	public void ForceLevelCheck()
	{
		var settings = TimeTrialSettings.Instance;
		if (settings == null)
			return;
		var action = settings.GenerateAction();
		if (action == null || !action.IsReached(UserActionsManager.Instance))
			return;

		ObscuredPrefs.SetInt(LEVEL_KEY, Level + 1);
		PlayerPrefs.Save();
		UserActionsManager.Instance.Reset();
	}
}

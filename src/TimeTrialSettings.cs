/*
 * A scene singleton that holds race tuning lists; it is found with FindObjectOfType on first
 * access and cleared on destroy. The lists are read by color and difficulty through a flat index.
 * The FillValues context menu builds the 3×5 grid that this index expects, and GenerateAction
 * draws a random user action for the current level.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeTrialSettings : MonoBehaviour {
    static TimeTrialSettings instance;
    public static TimeTrialSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TimeTrialSettings>();
            }
            return instance;
        }
    }

    public List<RaceData> timeTrials = new List<RaceData>();
	public List<RaceData> distances = new List<RaceData>();

    public RandomUserActionsPool randomActions;

    protected virtual void OnDestroy()
    {
        instance = null;
    }

	[ContextMenu("Fill values")]
	void FillValues()
	{
		// Appends rather than replaces, so running it twice doubles the lists and the index only
		// ever reaches the first 15 entries.
		for (int i = 0; i < 3; ++i)
		{
			for (int diff = 1; diff <= 5; ++diff)
			{
				RaceColor col = (RaceColor) i;

				timeTrials.Add(new RaceData {color = col, difficulty = diff});

				distances.Add(new RaceData {color = col, difficulty = diff});
			}
		}
	}


	public UserAction GenerateAction()
	{
		return randomActions.GetActionFromPool(LevelManager.Instance.Level);
	}


    public RaceData GetTimeTrialData(RaceColor color, int difficulty)
    {
        // Counts five difficulties (1 to 5) per color, in the order FillValues creates them. For
        // example, color 2 with difficulty 3 gives 2*5+3-1 = 12. A difficulty of 0 or 6 lands on
        // another color's entry or out of range.
        var index = (int) color * 5 + difficulty - 1;

        return timeTrials[index];
    }

    public RaceData GetDistanceData(RaceColor color, int difficulty)
    {
        var index = (int)color * 5 + difficulty - 1;

        return distances[index];
    }
}

/*
 * Counts consecutive near misses for a race through one shared instance that is created on first
 * use. AddNearMissCombo raises the level, fires OnNMComboAppear with it and records it on the
 * current race. breakNearMissCombo fires OnNMComboBreak with the level reached and resets it to
 * zero.
 */
using UnityEngine;

public class ComboManager
{

    private static ComboManager instance;

    public event System.Action<int> OnNMComboAppear;
    public event System.Action<int> OnNMComboBreak;

    private int nearMissComboLevel = 0;


    public ComboManager()
    {
        // The constructor subscribes only to the race that is current on the first getInstance
        // call, since the instance is never recreated.
        Race race = DataModel.RaceManager.CurrentRace;
        if (race != null)
        {
            race.RaceStatusChanged += OnRaceComplete;
        }
    }

    public static ComboManager getInstance()
    {
        if (instance == null)
        {
            instance = new ComboManager();
        }
        return instance;
    }

    public int AddNearMissCombo()
    {
        nearMissComboLevel += 1;
        RegisterNearMissCombos(nearMissComboLevel);
        return nearMissComboLevel;
    }

    public int breakNearMissCombo()
    {

        // Breaking with no combo returns 0 and raises no event.
        if (nearMissComboLevel > 0)
        {
            int nmValue = nearMissComboLevel;
            if (OnNMComboBreak != null) OnNMComboBreak(nmValue);
            nearMissComboLevel = 0;
            return nmValue;
        }
        return 0;
    }


    private void RegisterNearMissCombos(int val)
    {
        if (OnNMComboAppear != null) OnNMComboAppear(val);
        // There is no null check here, so a current race must exist whenever a near miss is added.
        DataModel.RaceManager.CurrentRace.RegisterNearMiss(val);
    }


    private void OnRaceComplete( Race race )
    {
    }
}

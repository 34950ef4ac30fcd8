/*
 * Owns the current race and the per-map best results, and is saved under the key raceManager.
 * Callers build a Race with PrepareRace and make it current with StartRace, or use the timer
 * overload, which builds one itself; starting while a race is unfinished first aborts it.
 * AbortRace finishes the race, reports its distance and points, updates the best stats and adds
 * the race's gold to the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceManager : SaveableClass
{
    Race current;

    public List<BestStats> bestStats;

    public event Action<RaceManager, Race> RaceChanged;

    public Race CurrentRace
    {
        get { return current; }
        private set
        {
            current = value;
            // Fires on every assignment, including when the same race is set again.
            if (RaceChanged != null)
                RaceChanged(this, current);
        }
    }

	public RaceManager() {
		// One BestStats slot per RaceMap value, in enum order.
		var mapCount = Enum.GetNames(typeof(RaceMap)).Length;
		bestStats = new List<BestStats>();

		for (var i = 0; i < mapCount; i++)
		{
			bestStats.Add(new BestStats());
		}
	}

	public Race StartRace(float timer = -1, float distance = -1, int num = -1)
	{
		if (CurrentRace != null && CurrentRace.Status != RaceState.Finished)
			AbortRace();

		CurrentRace = new Race(DataModel.Inventory.CurrentCar);

		UserActionsManager.Instance.Reset();
		// A timer of zero or below, including the default -1, leaves the race without a new
		// RaceTime, distance or number.
		if (timer > 0)
		{
			CurrentRace.RaceTimer = new RaceTime(timer);
			CurrentRace.raceDistance = distance;
			CurrentRace.raceNum = num;
		}	
		return CurrentRace;
	}

	public Race PrepareRace()
	{
		return new Race(DataModel.Inventory.CurrentCar);
	}

	/// <summary>
	/// With null mission data this returns a plain race; otherwise it also sets the map to load and
	/// reports the level start, without making the race current.
	/// </summary>
	public Race PrepareRace(MissionData missionData)
	{
		Race race = PrepareRace();
		if (null == missionData)
		{
			return race;
		}

		var timer = missionData.timeLeftSec;
		var distance = missionData.distanceKm;
		var num = missionData.index;
		
		race.RaceTimer = new RaceTime(timer);
		race.raceDistance = distance;
		race.raceNum = num;
		
		LevelToLoadProvider.map = missionData.raceMap;
		GameAnalyticsEvents.StartLevel(missionData);
		
		return race;
	}

	public Race StartRace(Race newRace)
    {
        if (CurrentRace != null && CurrentRace.Status != RaceState.Finished)
            AbortRace();

        CurrentRace = newRace;
     
        UserActionsManager.Instance.Reset();
        
        var nameAnalytics = "Players Data";
        var dict = new Hashtable();
        dict.Add("control", Constants.Default.controllType.ToString());
        dict.Add("camera", Constants.Default.GameCameraSettings.ToString());
        WellalorAnalytics.Report(nameAnalytics, dict);
        return CurrentRace;
    }

    public void ExitRace()
    {
        if (CurrentRace == null)
            throw new Exception("Race is not created");
        CurrentRace.Abort();
    }

    public Race AbortRace()
    {
        if (CurrentRace == null)
            throw new Exception("Race is not created");


        // An already finished race is returned unchanged, so its gold and stats are counted only
        // once.
        if (CurrentRace.Status == RaceState.Finished)
            return CurrentRace;
		
        CurrentRace.Finish();

       	GameAnalyticsEvents.ReportFinalDistance((int)CurrentRace.Distance);
		GameAnalyticsEvents.ReportFinalPoints((int)CurrentRace.PointsWithBonus);

        BestStats stat = BestResultForMap(CurrentRace.Id);

        // The manager is marked for saving only when the best result changed.
        var needUpdate = stat.UpdateStats(CurrentRace);
        if (needUpdate)
            MarkAsChanged();

        var info = DataModel.PlayerInfo;
		
        // Assigning through the Gold property raises the player's money event and marks the player
        // info as changed.
        info.Gold = (int)info.Gold + (int)CurrentRace.Gold;

        return CurrentRace;
    }

    public void PauseRace(bool pause)
    {	
        CurrentRace.Pause(pause);
    }

    public override string keyToSave
    {
        get { return "raceManager"; }
    }

    /// <summary>
    /// The map argument is not read; every call gets the first entry.
    /// </summary>
    public BestStats BestResultForMap(string map)
    {
        return bestStats[0];
    }

    public static string MapForResult(int map)
    {
        return MapForResult((RaceMap) map);
    }

    public static string MapForResult(RaceMap map)
    {
        return "City_DAY";
    }
}

/*
 * Serializable settings for one mission, plus a best time stored in ObscuredPrefs under
 * "MapRecord" followed by the index. A mission counts as passed once that key exists, and Prize
 * then switches to the smaller repeat prize.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[Serializable]
public class MissionData
{
	public int index;
    public float powerNeeded;

    public MissionPick.State state;

    public RaceMap raceMap;

	public float distanceKm = 5f;
	public int timeLeftSec = 120;

    public ObscuredInt winPrize = 1500;
    public ObscuredInt repeatedWinPrize = 75;

    public float Record
    {
        get
        {
            return ObscuredPrefs.GetFloat("MapRecord" + index, 9999);
        }
        set
        {
            // Keeps the lower of the new and stored values, so the record can only improve. When
            // no key exists yet, the comparison is against the default 9999. For example, with 85
            // stored, setting 90 leaves 85.
            ObscuredPrefs.SetFloat("MapRecord" + index, Math.Min(value, Record));
        }
    }

    public bool Passed
    {
        get
        {
            return ObscuredPrefs.HasKey("MapRecord" + index);
        }
    }

    public ObscuredInt Prize
    {
        get
        {
	        return Passed ? repeatedWinPrize : winPrize;
        }
    }
}

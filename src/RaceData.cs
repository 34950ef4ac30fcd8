/*
 * Serializable tuning values for a single race, identified by color and difficulty. minTime and
 * maxTime are shared constants, and the other fields are per-race, with defaults for distance
 * range and time.
 */
using System;

[Serializable]
public class RaceData
{
    public const int minTime = 40;
    public const int maxTime = 140;

    public RaceColor color;
    public int difficulty;

    public float minDistance = 4f;
    public float maxDistance = 11f;
    public float distance;
    public int time = 60;

    public int nearMiss;
    public int bonus;
    public int points;
    public int secondsOnLane;
    public int reversedTrafficDensity;
    public int reversedTrafficSpeed;
    public int trafficDensity;
    public int trafficSpeed;
}

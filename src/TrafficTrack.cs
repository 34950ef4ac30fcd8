/*
 * Serializable pairing of a spline with its cars and speed; a negative speed marks the track as
 * reversed.
 */
using System.Collections.Generic;

[System.Serializable]
	public class TrafficTrack
	{
	public List<MobCar> cars;
	public BezierSplineComponent spline;
	public bool isReversed;
	public float trackSpeed = 30;

	public TrafficTrack(BezierSplineComponent spline, float speed = 30)
	{
		this.spline = spline;
		isReversed = speed < 0;
		trackSpeed = speed;
		cars = new List<MobCar>(16);
	}
}

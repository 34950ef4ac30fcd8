/*
 * Holds a road tile's start and end points and its track splines.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadTile : MonoBehaviour
{
	public Transform startPoint;
	public Transform endPoint;

	public List<BezierSplineComponent> tracks;

}

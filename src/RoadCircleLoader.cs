/*
 * Joins the tracks of every prefab tile onto the shared splineTracks at Start, appending each tile
 * spline to the track with the same index, shifted by the gap between their transforms and turned
 * by the tile's Y angle, then rebuilding it. The first instance becomes the static instance; later
 * ones remove this component in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadCircleLoader : MonoBehaviour
{

	public static RoadCircleLoader instance;


	TrafficGenerator trafficGenerator;

	public List<Transform> prefabs;
	public Transform currentTile;
	public List<BezierSplineComponent> splineTracks;
	public List<bool> tracksDirection;

	public MobCar car;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
			return;
		}
		currentTile = prefabs[0];
	}

	// Use this for initialization
	void Start ()
	{
		foreach (Transform t in prefabs)
		{
			Compound (t);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	void Compound(Transform tile)
	{
		RoadTile rt = tile.gameObject.GetComponent<RoadTile>();
		for (int i = 0; i < rt.tracks.Count; i++)
		{
			CompoundTracks(splineTracks[i], rt.tracks[i]);
		}
	}

	void CompoundTracks(BezierSplineComponent first, BezierSplineComponent second)
	{
		Vector3 difference = second.transform.position - first.transform.position;
		Debug.LogWarning("second " + second.name + " " + second.transform.position + " " + second.transform.eulerAngles);
		first.Spline.AppendSpline(second.Spline, difference, true, second.transform.eulerAngles.y);
		first.Spline.Build();
	}

}

/*
 * Keeps an endless road of pooled tiles. Start spawns the first prefab twice, chaining the second
 * at the first one's endPoint, and appends both tiles' tracks onto splineTracks. Each Update
 * checks whether the player is nearer a point 40 units along nextTile's forward than nextTile's
 * origin; once that holds, the current tile is despawned, nextTile becomes current and a random
 * prefab is spawned at its endPoint. The traffic generator's values are stored before the new
 * tracks are appended and restored after.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadTileLoader : InstanceBehaviour
{

	TrafficGenerator trafficGenerator;
	Vector3 parentPosition;
	bool on3milesCurve;

	public List<Transform> prefabs;
	public RoadTile currentTile;
	public RoadTile nextTile;
	public List<BezierSplineComponent> splineTracks;
	public List<float> tracksSpeed;
	public bool isActive = true;
	public float clearSplinesOffset = 30f;

	// Use this for initialization
	void Start ()
	{
		trafficGenerator = InstancePool.Get<TrafficGenerator>();
		parentPosition = PoolManager.Pools["Levels"].transform.position;
		currentTile = PoolManager.Pools["Levels"].Spawn(prefabs[0]).GetComponent<RoadTile>();
		currentTile.transform.localPosition = Vector3.zero;
		Transform nextPoint = currentTile.endPoint.transform;
		nextTile = PoolManager.Pools["Levels"].Spawn(prefabs[0]).GetComponent<RoadTile>();
		nextTile.transform.position = nextPoint.position;
		nextTile.transform.rotation = nextPoint.rotation;
		Compound(currentTile);
		Compound(nextTile);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PlayerControl.instance == null)
		{
			return;
		}

		if (!isActive)
		{
			return;
		}

		Vector3 beforeTilePos = nextTile.transform.position;
		// Squared distances give the same comparison without square roots.
		Vector3 afterTilePos = nextTile.transform.position + nextTile.transform.forward * 40;
		Vector3 playerPos = PlayerControl.instance.transform.position;
		
		float beforeDistance = (beforeTilePos - playerPos).sqrMagnitude;
		float afterDistance = (afterTilePos - playerPos).sqrMagnitude;
		// True once the player is more than 20 units past nextTile's origin along its forward, the
		// midpoint of the 40-unit stretch.
		if(beforeDistance > afterDistance)
		{
			PoolManager.Pools["Levels"].Despawn(currentTile.transform);
			currentTile = nextTile;
			// prev is the new current tile, whose endPoint places the next tile.
			RoadTile prev = currentTile;
			int randomIndex = GameSystem.RandomRange(0, prefabs.Count);
			nextTile = PoolManager.Pools["Levels"].Spawn(prefabs[randomIndex]).GetComponent<RoadTile>();
			nextTile.transform.position = prev.endPoint.position;
			nextTile.transform.rotation = prev.endPoint.rotation;
			
			trafficGenerator.storeValues();
			Compound(nextTile);
			trafficGenerator.restoreValues();
		}
	}

	void RemovePointsBefore(float position)
	{
		trafficGenerator.storeValues();
		float diff = 0;
		foreach (TrafficTrack tr in trafficGenerator.trafficTracks)
		{
			diff = tr.spline.Spline.RemovePointsBeforeZ(position);
			tr.spline.Spline.Build();
		}
		trafficGenerator.restoreValues(-diff);
	}

	void Compound(RoadTile tile)
	{
		// Tracks pair up by index, so splineTracks needs at least as many entries as the tile has
		// tracks.
		for (int i = 0; i < tile.tracks.Count; i++)
		{
			CompoundTracks(splineTracks[i], tile.tracks[i]);
		}
	}

	/// <summary>
	/// Appends second onto first using the positional gap and the tile's yaw, then Build refreshes
	/// first.
	/// </summary>
	void CompoundTracks(BezierSplineComponent first, BezierSplineComponent second)
	{
		Vector3 difference = second.transform.position - first.transform.position;
		first.Spline.AppendSpline(second.Spline, difference, true, second.transform.eulerAngles.y);
		first.Spline.Build();
	}

	void RepositionWorld()
	{
		Vector3 diff = Vector3.zero;
		diff.z = currentTile.transform.position.z - parentPosition.z;
		currentTile.transform.position -= diff;
		nextTile.transform.position -= diff;
		foreach (BezierSplineComponent spl in splineTracks)
		{
			for (int i = 0; i < spl.Spline.GetPointCount(); i++)
			{
				spl.Spline.m_points[i].m_point -= diff;
			}
			spl.Spline.Build();
		}
		PlayerControl.instance.transform.position -= diff;
	}
}

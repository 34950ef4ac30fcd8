/*
 * Spawns pooled traffic cars ahead of the player on lanes built from the road loader's splines,
 * which are split into forward and reversed lanes. Update decides when to spawn, based on the
 * player's distance and the last car placed in each direction. SpawnMob picks a random prefab and
 * rerolls the gap, and PlaceMobOnTrack records the car as the newest one for its direction. Start
 * must run before any spawning, since it fills the lane lists and fetches the Traffic pool. The
 * store and restore methods snapshot and roll back every live car.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficGenerator : InstanceBehaviour
{
	public SpawnPool pool;
	private List<BezierSplineComponent> splineTracks;
	public List<TrafficTrack> trafficTracks;
	private List<TrafficTrack> fwd_trafficTracks;
	private List<TrafficTrack> rev_trafficTracks;
	public List<MobCar> carList;
	public MobCar lastFrontMobCar;
	public MobCar lastMobCar;
	private MobCar lastSpawnedCar;
	public float spawnInterval = 200;
	public float spawnOffset = 50;
	public bool isActive = true;
	private RoadTileLoader tileLoader;
	private PlayerControl car;
	public bool backTrafficEnabled = true;
	void Start ()
	{
		tileLoader = InstancePool.Get<RoadTileLoader>();
		car = PlayerControl.instance;
		splineTracks = tileLoader.splineTracks;
		trafficTracks = new List<TrafficTrack>();
		fwd_trafficTracks = new List<TrafficTrack>();
		rev_trafficTracks = new List<TrafficTrack>();
		for(int i=0; i< splineTracks.Count; i++){
			BezierSplineComponent spline = splineTracks[i];
			// Lane speeds are matched to splines by index, so tracksSpeed needs at least as many
			// entries as splineTracks.
			trafficTracks.Add(new TrafficTrack(spline, tileLoader.tracksSpeed[i]));
		}
		foreach(TrafficTrack track in trafficTracks){
			if(track.isReversed){
				rev_trafficTracks.Add(track);
			} else {
				fwd_trafficTracks.Add(track);
			}
		}
		pool = PoolManager.Pools["Traffic"];
		carList = new List<MobCar>();
	}

	public void Activate(){
		isActive = true;
	}

	public void ActivateBackTraffic(){
		backTrafficEnabled = true;
	}

	[ContextMenu("Spawn Fwd")]
	public void spawnMobForward(){
		if(fwd_trafficTracks.Count < 1){
			return;
		}
		int random = GameSystem.RandomRange( 0, fwd_trafficTracks.Count);
		// Cars appear spawnInterval units beyond the player's current distance.
		float offset = (car.carDistance + spawnInterval);
		SpawnMob(offset, fwd_trafficTracks[random]);	
	}

	[ContextMenu("Spawn Back")]
	public void spawnMobBackward(){
		if(rev_trafficTracks.Count < 1){
			return;
		}
		int random = GameSystem.RandomRange( 0, rev_trafficTracks.Count, "backMobs",1 );
		float offset = (car.carDistance + spawnInterval);
		SpawnMob(offset, rev_trafficTracks[random]);	
	}

	void Update(){
		if(PlayerControl.instance == null){
			return;
		}
		if(!isActive){
			return;
		}
		car.rigidbodySpeed = car.rigidbody.velocity.magnitude;
		if(car.rigidbodySpeed > 40){

			if(lastMobCar == null){
				spawnMobForward();
			} else {
				// Spawns once the last forward car is more than spawnOffset behind the spawn
				// point: with player distance 1000, interval 200 and gap 80, this happens when its
				// offset drops below 1120.
				if(lastMobCar.getOffset() < (car.carDistance + spawnInterval) - spawnOffset) {
					spawnMobForward();
				}
			}
		}
		
		if(backTrafficEnabled){
			if(lastFrontMobCar == null){
				spawnMobBackward();
			} else {
				float needToGo = lastFrontMobCar.distance + (spawnInterval - (lastFrontMobCar.startedOffset - car.carDistance));
				if(needToGo > spawnOffset){
					spawnMobBackward();
				}
			}
		}
	}

	private void SpawnMob(float offset, TrafficTrack track){
		List<string> keys = new List<string>();
		foreach(string key in pool.prefabs.Keys){
			keys.Add(key);
		}
		int random = GameSystem.RandomRange( 0, keys.Count );

		Transform t = pool.Spawn(pool.prefabs[keys[random]]);
		if(t == null){
			return;
		}
		MobCar mob = t.gameObject.GetComponent<MobCar>();
		carList.Add(mob);

		int roll = GameSystem.RandomRange(0, 100);
		if(roll > 90){
			// The gap is rerolled after every spawn, tight after a high roll and wider otherwise.
			spawnOffset = GameSystem.RandomRange(20, 40);
		} else {
			spawnOffset = GameSystem.RandomRange(70, 90);
		}

		float distance = (float)DataModel.RaceManager.CurrentRace.Distance;
		if(distance > 20f) {
			// Longer races shrink the gap, with a floor of 25: a distance of 60 turns a gap of 70
			// into 50.
			spawnOffset = Mathf.Max(25f, spawnOffset - (distance / 3));
		}
		PlaceMobOnTrack(track, mob, offset);
	}

	private void PlaceMobOnTrack(TrafficTrack track, MobCar mob, float offset){
		if(track.isReversed){
			lastFrontMobCar = mob;
		} else {
			lastMobCar = mob;
		}

		mob.m_speed = Mathf.Abs(track.trackSpeed);
		if(!track.isReversed){
			 // Forward-lane cars move at half the lane speed, and reversed ones at full speed.
			 mob.m_speed = Mathf.Abs(track.trackSpeed) / 2f;
		}
		mob.setupVisuals(GamePlayManager.instance.environment, track.isReversed);
		mob.myTrack = track;
		mob.init();
		mob.reposition(track.spline, offset, track.isReversed);
	}

	public void DespawnEnd(MobCar mob){
		// Unlinks the car from its lane and from the live list before returning it to the pool.
		mob.myTrack.cars.Remove(mob);
		carList.Remove(mob);
		pool.Despawn(mob.transform);
	}

	public void storeValues(){
		foreach(MobCar mob in carList){
			mob.StoreData();
		}
	}

	public void restoreValues(){
		foreach(MobCar mob in carList){
			mob.RestoreData();
		}
	}

	public void restoreValues(float delta){
		List<MobCar> itemsToRemove = new List<MobCar>();
		foreach(MobCar mob in carList){
			float lastOffset = mob.storedOffset + delta;
			if(lastOffset <= 0){
				itemsToRemove.Add(mob);
				mob.myTrack.cars.Remove(mob);
			} else {
				mob.RestoreData();
			}
		}

		// Removal happens after the loop because carList cannot change while it is being
		// enumerated.
		foreach(MobCar mob in itemsToRemove){
			if(pool.IsSpawned(mob.transform)){
				Destroy(mob.target.gameObject);
				pool.Despawn(mob.transform);
			}
			carList.Remove(mob);
		}
	}
}

/*
 * Runs one race scene. Awake spawns the selected level and the player's car LOD, hooks the race
 * timer, and leaves traffic and player control inactive. Start repairs the car and turns its
 * lights off. During play, SetDistance and DecHealth feed the current Race, and Update checks the
 * distance objective. Crash, timeout and objective-met endings each kill the race, let the camera
 * drift on and start slow motion. After a crash the player gets revive options or the tutorial
 * event; the other two endings abort the race and open the finish window.
 */
using Holoville.HOTween;
using ObreDor;
using UnityEngine;
using UnityEngine.UI;
using DynamicShadowProjector;
using UnityEngine.Events;
using VoxelBusters.NativePlugins;


public class GamePlayManager : MonoBehaviour
{
	
	public enum EnvironmentSitation {SUN_DRY, NIGHT_DRY, SUN_RAIN, NIGHT_RAIN};

	public static GamePlayManager instance = null;
	
	public Transform playerSpawnPoint;
	
	public EnvironmentSitation environment;
	
	public Image glassTexture;

	[HideInInspector]
	public Image bloodTexture;
	private Tweener bloodTextureTweener;
	
	private CarVisuals visuals;
	
	private Race currentRace;

	private bool blinking = false;

	
	public LevelToLoadProvider levelProvider;

	RoadTileLoader tileLoader;

	/// <summary>
	/// Static, so it survives scene loads until TutorialGameOverDo clears it. In Awake it turns off
	/// back traffic, and in GameOver it picks the tutorial ending.
	/// </summary>
	public static bool tutorialScene;

	public GameObject carLod;
	
	PlayerControl playerControl;

	Color scoresColor;
	bool lastOverSpeed;

	/// <summary>
	/// Tweened by name in ActivateSloMo. Update copies it into Time.timeScale while sloMoActive is
	/// set.
	/// </summary>
	public float _timeScale = 1f;

	bool sloMoActive = false;
	Tweener timeTweener;
	Tweener gameOvertweener;

	/// <summary>
	/// The instance is assigned before the enabled and DataModel checks. A disabled or
	/// uninitialised manager therefore still becomes the instance, but it spawns nothing and leaves
	/// currentRace unset.
	/// </summary>
	void Awake( ){
		instance = this;
		if (!enabled)
				return;
		if (!DataModel.IsInitialized || DataModel.Inventory == null)
			return;
		Instantiate(levelProvider.GetLevel());

		var carItem = DataModel.Inventory.CurrentCar;
		LoadCarLOD(carItem);
		var resources = carLod.GetComponent<CarResources>();
		visuals = resources.carVisuals;
	
		carItem.Preview(resources) ;
		visuals.setupVisuals();

		// Advances the first playlist only when the current clip name, lowercased, lacks
		// "gameplay".
		string clipName = PlaylistController.Instances[0].CurrentPlaylistClip.name.ToLower();

		if (!clipName.Contains("gameplay")) {
			PlaylistController.Instances[0].PlayNextSong();
		}

		Camera.main.GetComponent<CamSmoothFollow>().target = carLod.transform;
		currentRace = DataModel.RaceManager.CurrentRace;
		// The race timer is optional. The handler is removed by OnTimeOut after it fires and by
		// OnDisable.
		if (currentRace.RaceTimer != null)
			currentRace.RaceTimer.timeOut += OnTimeOut;

		
		if (tutorialScene) {
			InstancePool.Get<TrafficGenerator>().backTrafficEnabled = false;
		}
		
		// Traffic and player control start inactive. In this class, only ReviveCar sets
		// PlayerControl active again.
		InstancePool.Get<TrafficGenerator>().isActive = false;
		carLod.GetComponent<PlayerControl>().isActive = false;
	}

	private void OnTimeOut() {
		GameOverTimeOut();
		currentRace.RaceTimer.timeOut -= OnTimeOut;
	}

	void OnDisable() {
		if (currentRace != null && currentRace.RaceTimer != null)
			currentRace.RaceTimer.timeOut -= OnTimeOut;
	}

	void Start() {
		tileLoader = InstancePool.Get<RoadTileLoader>();
		
		RepairCar();
		DisablePlayerLights();
	}

	public void RepairCar() {
		currentRace.RepairCar();
	}

	/// <summary>
	/// Spawns the car at the spawn point with identity rotation. PlayerControl is cached from the
	/// spawned copy.
	/// </summary>
	void LoadCarLOD(CarBuyableItem carItem) {
		GameObject playerLOD = GarageManager.Instance.GetCarLOD(carItem.id);
		carLod = Instantiate(playerLOD, playerSpawnPoint.position, Quaternion.identity) as GameObject;
		playerControl = carLod.GetComponent<PlayerControl>();
	}

	/// <summary>
	/// Shared crash spot. Each game-over path records the car position here, ExtremeRevive
	/// overwrites it with the adjusted spot, and ReviveCar moves the car back to it.
	/// </summary>
	Vector3 lastPosition;
	/// <summary>
	/// Repositions the car without going through Race.Revive. It zeroes velocity, shifts the car
	/// sideways along its right axis when centered (after facing the next tile end), and pins x to
	/// 1.8 when middlePoint is set. It then sets y to 0.8 and faces the tile end. For example,
	/// centered with xDelta 2 moves the car 2 units along its right axis.
	/// </summary>
	public void ExtremeRevive(float xDelta = 0, bool centered = false, bool middlePoint = false) {
		carLod.rigidbody.velocity = Vector3.zero;
		carLod.rigidbody.angularVelocity = Vector3.zero;

		lastPosition = carLod.transform.position;
		
		if (centered) {
			carLod.transform.LookAt(tileLoader.nextTile.endPoint.position);
			lastPosition = lastPosition + carLod.transform.right * xDelta;
		}
		if (middlePoint) {
			lastPosition.x=1.8f;
		}
		lastPosition.y = 0.8f;
		carLod.transform.position = lastPosition;
		carLod.transform.LookAt(tileLoader.nextTile.endPoint);
		// The first ignored collider moves to IgnoreMobsTemporary. Update puts it back on
		// PlayerBody when the 5 second blink ends.
		visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
		
		blinking = true;


	}
	
	/// <summary>
	/// When Race.Revive fails, its status is returned and the scene is left untouched. On Success,
	/// this hides the revive UI, restores control and the camera target, eases time back to normal
	/// and re-enables the MeshFR wheel.
	/// </summary>
	public ReviveStatus ReviveCar(ReviveReason reason) {
		var status = currentRace.Revive(reason);
		if (status != ReviveStatus.Success)
			return status;

		ReviveManager.Instance.HideAndContinue();
		GameAnalyticsEvents.ReportRevive(reason);
		
		glassTexture.enabled = false;
		carLod.rigidbody.velocity = Vector3.zero;
		carLod.rigidbody.angularVelocity = Vector3.zero;
		
		carLod.transform.position = lastPosition;
		carLod.transform.LookAt(tileLoader.nextTile.endPoint);
		visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
		blinking = true;

		// Stops the camera drift started by the game-over path.
		gameOvertweener.Kill();

		PlayerControl.instance.isActive = true;
		CamSmoothFollow.instance.target = carLod.transform;
		ActivateSloMo(false);
		
		visuals.MeshFR.gameObject.SetActive(true);
		visuals.setupVisuals();

		return status;
	}

	/// <summary>
	/// Adds delta × frame time × DISTANCE_MULTIPLIER, so each call adds one frame's worth. At or
	/// above SPEED_OVER_N it also accrues over-speed time. On the first such frame it saves the
	/// score label color and turns the label red, and the color is restored when speed drops below.
	/// lastOverSpeed makes each swap happen once per crossing.
	/// </summary>
	public void SetDistance(float delta) {
		currentRace.AddDistance (delta * Time.deltaTime * Constants.Default.DISTANCE_MULTIPLIER);

		if (delta >= Constants.Default.SPEED_OVER_N) {
			currentRace.AddTimeOnSpeed(Time.deltaTime * Constants.Default.TIME_OVER_N_MULTIPLIER);
			if (!lastOverSpeed) {
				lastOverSpeed = true;
				scoresColor = GameScoresView.instance.scoresLabel.color;
				GameScoresView.instance.scoresLabel.color = Color.red;
			}
		}else if (lastOverSpeed) {
			lastOverSpeed = false;
			GameScoresView.instance.scoresLabel.color = scoresColor;
		}
	}

	/// <summary>
	/// Does nothing once health is 0 or below; a single hit can still push it negative. Each hit
	/// restarts the overlay fade: opaque white, then alpha falls to 0 over 0.5 s, then the overlay
	/// is hidden.
	/// </summary>
	public void DecHealth(float val) {
		if (currentRace.Health <= 0)
			return;

		currentRace.Health -= val;
		
		if(bloodTextureTweener != null)
			bloodTextureTweener.Kill();
		
		bloodTexture.enabled = true;
		bloodTexture.color = new Color( 1f, 1f, 1f, 1f);
		bloodTextureTweener = HOTween.To(	bloodTexture, 0.5f,
											new TweenParms().Prop("color",new Color(1f,1f,1f,0f)).
											Ease(EaseType.Linear).OnComplete(onDecHealthComplete));
		
		
	}
	
	public void onDecHealthComplete(){
		bloodTexture.enabled=false;
	}
	
	/// <summary>
	/// Returns early once the race is Finished, Killed or Aborted, so repeated crashes do nothing.
	/// </summary>
	public void GameOver () {
		if (IsGameOver())
			return;

		currentRace.Kill();
		GameAnalyticsEvents.ReportCrash();


		lastPosition = carLod.transform.position;

		MasterAudio.PlaySoundAndForget("car_crash", 1f, Time.timeScale);
		CamSmoothFollow.instance.target = null;
		// Releases the camera and tweens it for 1.7 s toward its position plus half its velocity.
		// For example, a velocity of (0,0,40) carries it 20 units further along z.
		gameOvertweener = HOTween.To (CamSmoothFollow.instance.transform, 1.7f, new TweenParms ().Prop ("position",
		                                                                       CamSmoothFollow.instance.transform.position +
		                                                                       CamSmoothFollow.instance.currentVelocity / 2).
		                              Ease (EaseType.EaseOutSine));
		glassTexture.enabled = true;
		PlayerControl.instance.isActive = false;
		ActivateSloMo (true);

		if (!tutorialScene)
			RegularGameOverDo ();
		else
			TutorialGameOverDo();
	}

	/// <summary>
	/// Follows the same shutdown as GameOver but skips the crash report and the glass overlay. It
	/// then aborts the race and shows the finish window with false.
	/// </summary>
	public void GameOverTimeOut() {
		if (IsGameOver())
			return;
		
		currentRace.Kill();
		
		lastPosition = carLod.transform.position;
		MasterAudio.PlaySoundAndForget("car_crash", 1f, Time.timeScale);
		CamSmoothFollow.instance.target = null;
		gameOvertweener = HOTween.To (CamSmoothFollow.instance.transform, 1.7f, new TweenParms ().Prop ("position",
		                                                                       CamSmoothFollow.instance.transform.position +
		                                                                       CamSmoothFollow.instance.currentVelocity / 2).
		                              Ease (EaseType.EaseOutSine));
		PlayerControl.instance.isActive = false;
		ActivateSloMo (true);

		DataModel.RaceManager.AbortRace();
		GameAnalyticsEvents.FinishLevelTimeOut(StartRaceButton.missionData.index);
		FinishWindowManager.Show(false);
	}

	/// <summary>
	/// Stores progress in ObscuredPrefs. currentMission becomes raceNum+1 only when that does not
	/// lower it: stored 3 with raceNum 3 saves 4, while stored 5 stays 5. A negative raceNum skips
	/// this step.
	/// </summary>
	public void GameOverObjectiveCompleted() {
		
		if (IsGameOver())
			return;

		if (currentRace.raceNum >= 0) {
			var prevCompletedMission  = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("currentMission", 0);
			if (prevCompletedMission <= currentRace.raceNum)
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("currentMission", currentRace.raceNum + 1);
		}
			
		currentRace.Kill();
		
		lastPosition = carLod.transform.position;
		CamSmoothFollow.instance.target = null;
		gameOvertweener = HOTween.To (CamSmoothFollow.instance.transform, 1.7f, new TweenParms ().Prop ("position",
		                                                                       CamSmoothFollow.instance.transform.position +
		                                                                       CamSmoothFollow.instance.currentVelocity / 2).
		                              Ease (EaseType.EaseOutSine));
		PlayerControl.instance.isActive = false;
		ActivateSloMo (true);

		
		
		DataModel.RaceManager.AbortRace();
		GameAnalyticsEvents.FinishLevel(StartRaceButton.missionData.index);
		FinishWindowManager.Show(true);
	}

	public void RegularGameOverDo() {
		ReviveManager.Instance.Show();
	}
	public UnityEvent onTutorialGameOver;
	/// <summary>
	/// Clears the static tutorial flag, so later crashes take the revive path.
	/// </summary>
	public void TutorialGameOverDo() {
		tutorialScene = false;

		if (onTutorialGameOver != null)
			onTutorialGameOver.Invoke();
	}
	
	/// <summary>
	/// Gives the camera drift and slow motion of the endings and fades the DriveSounds bus to 0
	/// over 0.5 s. It does not change race state.
	/// </summary>
	public void FinishEffect() {
		CamSmoothFollow.instance.target = null;
		gameOvertweener = HOTween.To(CamSmoothFollow.instance.transform, 
		                             1.7f, 
		                             new TweenParms()
		                                   .Prop ("position", 
		                                   CamSmoothFollow.instance.transform.position +
		                                   CamSmoothFollow.instance.currentVelocity / 2)
		                             .Ease(EaseType.EaseOutSine));
		
		MasterAudio.FadeBusToVolume("DriveSounds", 0f, 0.5f);
		ActivateSloMo(true);
	}
	
	public bool IsGameOver () {
		return currentRace.Status == RaceState.Finished 
			|| currentRace.Status == RaceState.Killed 
			|| currentRace.Status == RaceState.Aborted;
	}

	/// <summary>
	/// Blink state: timer measures the current on or off phase, blinktimer measures the whole
	/// blink, and blinker says which phase is running.
	/// </summary>
	private bool blinker = false;
	private float timer = 0f;
	private float blinktimer = 0f;

	void Update() {
		// HOTween changes only _timeScale, so this copy is what actually slows the game.
		if(sloMoActive)
			Time.timeScale = _timeScale;

		if(blinking){
			timer += Time.deltaTime;
			// Outside the in-car camera, culling toggles the Lightable and VfxLayer bits: AND with
			// the inverted bit hides a layer and OR shows it. The layers stay visible 0.2 s and
			// hidden 0.1 s, a 0.3 s cycle.
			if(Constants.Default.GameCameraSettings != Constants.CameraType.INCAR){
				if(blinker){
					if(timer>0.2f){
						blinker = !blinker;
						
						int iPlayer = LayerMask.NameToLayer("Lightable");
						int iRefl = LayerMask.NameToLayer("VfxLayer");
						
						Camera.main.cullingMask = Camera.main.cullingMask & ~(1 << iPlayer);
						Camera.main.cullingMask = Camera.main.cullingMask & ~(1 << iRefl);
						
						timer = 0;
					}
				}else{
					if(timer>0.1f){
						blinker = !blinker;
						
						int iPlayer = LayerMask.NameToLayer("Lightable");
						int iRefl = LayerMask.NameToLayer("VfxLayer");
						
						Camera.main.cullingMask = Camera.main.cullingMask | 1 << iPlayer;
						Camera.main.cullingMask = Camera.main.cullingMask | 1 << iRefl;
						
						timer = 0;
					}
				}
			}
			
			blinktimer += Time.deltaTime;
			// After 5 s the blink ends. The body mesh and both layers are shown again, and the
			// collider returns to PlayerBody.
			if(blinktimer>5f){
				blinking = false;
				blinker = false;
				visuals.bobyMesh.enabled = true;
				blinktimer = 0;
				timer = 0;
				carLod.GetComponent<CarVisuals>().ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("PlayerBody");

				if(Constants.Default.GameCameraSettings != Constants.CameraType.INCAR){
					int iPlayer = LayerMask.NameToLayer("Lightable");
					int iRefl = LayerMask.NameToLayer("VfxLayer");
					
					Camera.main.cullingMask = Camera.main.cullingMask | 1 << iPlayer;
					Camera.main.cullingMask = Camera.main.cullingMask | 1 << iRefl;
				}
			}
		}

		// A positive raceDistance acts as the finish line; 0 or less means there is no distance
		// goal. The check needs the status to still be Running.
		if (DataModel.RaceManager.CurrentRace.Status == RaceState.Running
			&& DataModel.RaceManager.CurrentRace.raceDistance > 0
		    && DataModel.RaceManager.CurrentRace.Distance > DataModel.RaceManager.CurrentRace.raceDistance) {

			GameOverObjectiveCompleted();
		}
	}

	/// <summary>
	/// sloMoActive marks a time-scale tween in progress, in either direction. It is set on both
	/// branches so Update drives Time.timeScale during the tween, and completeTween clears it.
	/// Slowing jumps to 0.6, then eases to 0 over 1.7 s; a slow-down in progress is not restarted,
	/// while a restore always eases back to 1, even after the slow-down has completed.
	/// </summary>
	void ActivateSloMo(bool val) {
		if (val && sloMoActive)
			return;

		sloMoActive = true;
		if (val) {
			_timeScale = 0.6f;
			timeTweener = HOTween.To(this, 1.7f, new TweenParms()
								.Prop("_timeScale", 0f)
			                     .Ease (EaseType.EaseOutExpo)
			                     .TimeScale(1f)
			                     .OnComplete(completeTween)
			                     
			                     );
		}
		else {
			if (timeTweener != null)timeTweener.Kill();
			timeTweener = null;
			
			HOTween.To(this, 0.7f, new TweenParms()
								.Prop("_timeScale", 1)
								.TimeScale(1f)
			.TimeScale(1f)
                      .OnComplete(completeTween)
			                     );
		}
	}

	void completeTween() {
		sloMoActive = false;
	}

	/// <summary>
	/// Turns off both flare sets, the light point and the beam. BrakeLights later toggles only
	/// backFlares.
	/// </summary>
	public void DisablePlayerLights() {
		visuals.backReflectionFlares.SetActive(false);
		visuals.backFlares.SetActive(false);
		visuals.lightPoint.SetActive(false);
		visuals.lightBeam.SetActive(false);
	}

	public void BrakeLights(bool val) {
		visuals.backFlares.SetActive(val);
	}


}

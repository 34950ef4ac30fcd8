/*
 * Builds the running game without scene files. Boot resets the host, clears stale singletons,
 * creates the objects kept across loads, then steps frames until the lobby has loaded. Every later
 * load reaches CreateScene through the sceneLoaded handler, which gives the scene a fresh canvas
 * and builds its objects by scene name. Objects whose components need fields set before they wake
 * are built inactive, filled in, then activated. A driver uses Run, RunUntil, Press and Crash to
 * move time on and feed input. Button and event wiring goes through Call, so Press can replay it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that Unity plays: creates what the game's scenes hold from the game's own classes and the
/// prefabs in Resources, wires them as a scene file would, drives frames and sends messages and collisions.
/// </summary>
public static class GameHost
{
	/// <summary>
	/// Instance fields of any visibility. Set adds DeclaredOnly and walks the base types itself,
	/// because asking a derived type does not return a private field declared on its base class.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Boot sets this and keeps it across loads. Every scene's MainCanvasManager gets it as
	/// mainCam, so CreateScene relies on Boot having run first.
	/// </summary>
	public static Camera MainCamera;

	/// <summary>Fresh engine state, the objects that survive loads, then the lobby through the game's loading scene.</summary>
	public static void Boot(string dataPath = null)
	{
		// Removing the handler before adding it leaves exactly one when Boot runs again. A second
		// += alone would build every scene twice.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		Host.Reset(dataPath);
		// Cached singletons of the previous run point at destroyed objects, as they would not in a fresh process.
		ClearStatic(typeof(DataModel), "instance");
		ClearStatic(typeof(Configurator), "instance");
		Application.levelNames = new List<string> { Constants.Scenes.LOADING, Constants.Scenes.LOBBY, Constants.Scenes.CAR_SHOP, Constants.Scenes.CITY_DAY };
		SceneManager.sceneLoaded += OnSceneLoaded;

		// The camera and its follow components are kept, so each scene reuses one camera instead
		// of bringing its own.
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		MainCamera = cam.AddComponent<Camera>();
		cam.AddComponent<CamSmoothFollow>();
		cam.AddComponent<CamFixTo>();
		Keep(cam);

		// Spawn throws for a missing resource, so Boot stops here before any scene is loaded.
		Keep(Spawn("Data/Configurator"));
		Keep(Spawn("Data/GarageManager"));
		Keep(Spawn("Data/TimeTrialSettings"));

		var data = new GameObject("DataModel");
		// Built inactive so DataModel does not wake before its inventory field points at the
		// Inventory beside it. Set reaches that field by reflection.
		data.SetActive(false);
		var inventory = data.AddComponent<Inventory>();
		var model = data.AddComponent<DataModel>();
		Set(model, "inventory", inventory);
		Keep(data);
		data.SetActive(true);

		var services = new GameObject("Services");
		services.AddComponent<MaterialManager>();
		services.AddComponent<VideoManager>();
		services.AddComponent<GameSingleton>();
		services.AddComponent<Loom>();
		Keep(services);
		// Not passed to Keep, unlike its neighbours, so this object belongs to the current scene
		// only.
		var money = new GameObject("MoneyManager");
		money.AddComponent<MoneyManager>();
		var music = new GameObject("PlaylistController");
		// Inactive until songNames holds the menu and gameplay tracks.
		music.SetActive(false);
		music.AddComponent<PlaylistController>().songNames = new List<string> { "Music/menu_theme", "Music/gameplay_theme" };
		Keep(music);
		music.SetActive(true);
		var events = new GameObject("EventSystem");
		events.AddComponent<EventSystem>();
		Keep(events);

		// Goes through the game's loading scene. RunUntil steps at most 10 game seconds, and Boot
		// returns whether or not the lobby arrived.
		Loading.LoadScene(Constants.Scenes.LOBBY);
		RunUntil(() => Application.loadedLevelName == Constants.Scenes.LOBBY, 10f);
	}

	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		CreateScene(scene.name);
	}

	/// <summary>The objects of the scene that was loaded.</summary>
	public static void CreateScene(string name)
	{
		// Each scene gets its own canvas. It is not kept, so the next load replaces it.
		var canvas = new GameObject("MainCanvas");
		canvas.AddComponent<RectTransform>();
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<MainCanvasManager>().mainCam = MainCamera;
		// An unlisted name gets only the canvas. MAP_MENU is built the same way as the lobby.
		switch (name)
		{
			case Constants.Scenes.LOADING:
				new GameObject("Loading").AddComponent<Loading>();
				break;
			case Constants.Scenes.LOBBY:
			case Constants.Scenes.MAP_MENU:
				CreateLobby(canvas.transform);
				break;
			case Constants.Scenes.CAR_SHOP:
				CreateCarShop(canvas.transform);
				break;
			case Constants.Scenes.CITY_DAY:
				CreateRace(canvas.transform);
				break;
		}
	}

	static void CreateLobby(Transform canvas)
	{
		// The Missions prefab must carry LobbyMap on its root. Both race buttons then load
		// CITY_DAY.
		var map = Spawn("Data/Missions", canvas);
		var lobby = map.GetComponent<LobbyMap>();
		foreach (var button in new[] { lobby.raceEasyButton, lobby.raceDifficultButton })
			button.AddComponent<StartRaceButton>().scene = Constants.Scenes.CITY_DAY;
	}

	static void CreateCarShop(Transform canvas)
	{
		var garage = new GameObject("GarageCar");
		var controller = garage.AddComponent<GarageCarController>();
		controller.carsRoot = new GameObject("CarsRoot").transform;
		controller.carsRoot.parent = garage.transform;

		// The observer's labels and images are children of itself. A one-entry colour table gives
		// every tier white.
		var observer = Ui("CurrentCarObserver", canvas).AddComponent<CurrentCarObserver>();
		observer.carName = Label("CarName", observer.transform);
		observer.carTier = Label("CarTier", observer.transform);
		observer.carRank = Label("CarRank", observer.transform);
		observer.carBonus = Label("CarBonus", observer.transform);
		observer.carLogo = Img("CarLogo", observer.transform);
		observer.tierBg = Img("TierBg", observer.transform);
		observer.tiersColorTable = new[] { Color.white };
		observer.OnStart = true;

		// Built before the shop list, because ShopList looks the panel up through InstancePool at
		// the moment it is called.
		var panel = Ui("BuyItemPanel", canvas).AddComponent<BuyItemPanel>();
		panel.Title = Label("Title", panel.transform);
		panel.DataTitle = Label("DataTitle", panel.transform);
		panel.DataValues = Label("DataValues", panel.transform);
		panel.PriceLabel = Label("Price", panel.transform);
		panel.PriceIcon = Img("PriceIcon", panel.transform);
		// Buy and Install are wired to the same BuyItem call. Which one a caller presses depends
		// on which is active.
		panel.BuyButton = ButtonTo("BuyButton", panel.transform, panel, "BuyItem");
		panel.InstallButton = ButtonTo("InstallButton", panel.transform, panel, "BuyItem");

		// The cars tab: its button shows the car list in a scroll view, which the launcher centres on a requested car.
		var cars = ShopList(BuyableItemType.Car, canvas);
		var scroll = cars.gameObject.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)cars.LayoutHolder;
		var centering = cars.gameObject.AddComponent<CenteringScroll>();
		centering.mScrollRect = scroll;
		centering._MaskTransform = (RectTransform)cars.transform;
		centering._LayoutTransform = scroll.content;
		// Activated only after the scroll view and centering are attached to it.
		cars.gameObject.SetActive(true);
		var launcher = new GameObject("CarShopEventLauncher").AddComponent<CarShopEventLauncher>();
		launcher.buyableItemsManager = cars;
		launcher.centeringScroll = centering;
		// Clicking the cars tab calls ShowLayout on the car list.
		launcher.carsButton = ButtonTo("CarsButton", canvas, cars, "ShowLayout").GetComponent<Button>();
	}

	/// <summary>The shop's list of one item type (the car shop scene holds one per tab); shows it at once.</summary>
	public static UI_BuyableItemsManager ShowShopList(BuyableItemType type)
	{
		// The list goes under whichever canvas the current scene created. It is activated and laid
		// out at once, unlike the car shop's own list.
		var list = ShopList(type, InstancePool.Get<MainCanvasManager>().transform);
		list.gameObject.SetActive(true);
		list.ShowLayout();
		return list;
	}

	// A list of one item type, left inactive for its scene's further wiring.
	static UI_BuyableItemsManager ShopList(BuyableItemType type, Transform parent)
	{
		// For example, BuyableItemType.Car gives an object named Items_Car.
		var go = Ui("Items_" + type, parent);
		go.SetActive(false);
		var list = go.AddComponent<UI_BuyableItemsManager>();
		list.mType = type;
		// Cars use UI/CarItem; every other type, such as Color, uses UI/BuyableItem.
		list.itemPrefab = Resources.Load<GameObject>(type == BuyableItemType.Car ? "UI/CarItem" : "UI/BuyableItem");
		list.LayoutHolder = Ui("Layout", go.transform).transform;
		list.panel = InstancePool.Get<BuyItemPanel>();
		return list;
	}

	static void CreateRace(Transform canvas)
	{
		// Spawned first and at the root, outside the canvas.
		Spawn("Race/Pools");

		var hud = Ui("HUD", canvas);
		var scores = hud.AddComponent<GameScoresView>();
		scores.scoresLabel = Label("Scores", hud.transform);
		scores.distanceLabel = Label("Distance", hud.transform);
		scores.healthSlider = Ui("Health", hud.transform).AddComponent<Slider>();
		var comboGo = Ui("Combo", hud.transform);
		var combo = comboGo.AddComponent<ComboVisual>();
		combo.slider = comboGo.AddComponent<Slider>();
		combo.label = Label("ComboLabel", comboGo.transform);
		combo.canvas = comboGo.AddComponent<CanvasGroup>();
		hud.AddComponent<guiEffectsManager>();
		hud.AddComponent<PauseButton>();

		var timeGo = Ui("RaceTime", hud.transform);
		var time = timeGo.AddComponent<RaceTimeManager>();
		time.ui = Label("Time", Ui("TimePanel", timeGo.transform).transform);
		time.distance = Label("DistanceLeft", Ui("DistancePanel", timeGo.transform).transform);
		time.audioSource = timeGo.AddComponent<AudioSource>();

		var manager = new GameObject("GamePlayManager");
		// The manager stays inactive until its spawn point, level provider and overlay images are
		// set.
		manager.SetActive(false);
		var play = manager.AddComponent<GamePlayManager>();
		play.playerSpawnPoint = new GameObject("PlayerSpawnPoint").transform;
		play.playerSpawnPoint.parent = manager.transform;
		play.playerSpawnPoint.position = new Vector3(1.8f, 0f, 0f);
		var provider = manager.AddComponent<LevelToLoadProvider>();
		// The private levels field gets a single highway level, so the provider has only one level
		// to offer.
		Set(provider, "levels", new List<GameObject> { Resources.Load<GameObject>("Race/Level_Highway") });
		play.levelProvider = provider;
		play.glassTexture = Img("Glass", canvas);
		play.bloodTexture = Img("Blood", canvas);
		// The glass and blood overlays start hidden.
		play.glassTexture.enabled = false;
		play.bloodTexture.enabled = false;
		manager.SetActive(true);

		var reviveGo = Ui("Revive", canvas);
		reviveGo.SetActive(false);
		var revive = reviveGo.AddComponent<ReviveManager>();
		// The video offer is built with no target. Its two calls are added next: the video first,
		// then ReviveCar with "Video".
		revive.reviveFreeGO = Offer("ReviveVideo", reviveGo.transform, null, null);
		Call(revive.reviveFreeGO.GetComponent<Button>().onClick, revive.reviveFreeGO.gameObject.AddComponent<ShowVideoOnClick>(), "OnClick");
		Call(revive.reviveFreeGO.GetComponent<Button>().onClick, play, "ReviveCar", ReviveReason.Video.ToString());
		// The gold offer calls ReviveCar with "Gold" as its text argument.
		revive.reviveGoldGO = Offer("ReviveGold", reviveGo.transform, play, "ReviveCar", ReviveReason.Gold.ToString());
		// Finish has no wired call, so Press falls back to sending OnClick, which the
		// FinishGameButton on the same object can receive.
		revive.finishGO = Offer("Finish", reviveGo.transform, null, null);
		revive.finishGO.gameObject.AddComponent<FinishGameButton>();
		reviveGo.SetActive(true);

		// The start sequence runs TimeEvent, then the lights, then car, traffic and race timer.
		// The object stays inactive until it is fully wired.
		var start = Ui("StartLights", hud.transform);
		start.SetActive(false);
		var lights = start.AddComponent<TrafficLightLogic>();
		lights.audio = start.AddComponent<AudioSource>();
		lights.lights = new[] { Img("Red", start.transform), Img("Yellow", start.transform), Img("Green", start.transform) };
		// The lamps stay hidden until the lights play.
		foreach (var l in lights.lights) l.gameObject.SetActive(false);
		var enable = start.AddComponent<EnableCarPlayer>();
		// The argument reaches SetCarPlayer as the text "true".
		Call(lights.onComplete, enable, "SetCarPlayer", "true");
		// The generator is looked up now, while wiring, so it has to exist before this scene's
		// lights are built.
		Call(lights.onComplete, InstancePool.Get<TrafficGenerator>(), "Activate");
		Call(lights.onComplete, time, "StartTimer");
		var timer = start.AddComponent<TimeEvent>();
		Call(timer.onComplete, lights, "Play");
		start.SetActive(true);
	}

	/// <summary>Drives frames for the given game seconds.</summary>
	public static void Run(float seconds, float frame = 1f / 30f)
	{
		// Takes about seconds / frame steps of fixed length; for example, 0.5 s at 1/30 is about
		// 15 steps.
		for (float t = 0; t < seconds; t += frame)
			Host.Step(frame);
	}

	/// <summary>Drives frames until the condition holds or the time is up; tells whether it holds.</summary>
	public static bool RunUntil(Func<bool> done, float maxSeconds, float frame = 1f / 30f)
	{
		// The condition is checked before every step, so a condition that already holds costs no
		// frame.
		for (float t = 0; t < maxSeconds && !done(); t += frame)
			Host.Step(frame);
		// Checked again so the result also covers the final step.
		return done();
	}

	/// <summary>Presses a button: its wired onClick calls, or else the game's own OnClick message.</summary>
	public static void Press(Component button)
	{
		var b = button.GetComponent<Button>();
		// A button wired through Call has persistent calls and is invoked. Otherwise OnClick is
		// sent to every component on the button's object, and no receiver is fine.
		if (b != null && b.onClick.GetPersistentEventCount() > 0)
			b.onClick.Invoke();
		else
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public static void Press(GameObject button)
	{
		// A Transform is a Component, so this reuses the component overload.
		Press(button.transform);
	}

	/// <summary>A physics contact between the car and another body, as the engine reports it.</summary>
	public static void Crash(GameObject car, GameObject other)
	{
		// The collider may sit on a child of the other body.
		var body = other.GetComponentInChildren<Collider>();
		var a = car.GetComponent<Rigidbody>();
		var b = other.GetComponent<Rigidbody>();
		// A missing Rigidbody counts as standing still. For example, a car at (0,0,20) against
		// traffic at (0,0,5) gives a relative velocity of (0,0,15).
		var relative = (a != null ? a.velocity : Vector3.zero) - (b != null ? b.velocity : Vector3.zero);
		car.SendMessage("OnCollisionEnter", new Collision(body, relative), SendMessageOptions.DontRequireReceiver);
	}

	public static T Find<T>() where T : Object
	{
		// Unity's FindObjectOfType returns only an active object, so inactive panels are not
		// found.
		return Object.FindObjectOfType<T>();
	}

	// scene building helpers

	static GameObject Spawn(string path, Transform parent = null)
	{
		var prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
			throw new InvalidOperationException("missing resource " + path);
		// With false, the prefab keeps its local layout under the parent rather than its world
		// position.
		var go = parent == null ? (GameObject)Object.Instantiate(prefab) : (GameObject)Object.Instantiate(prefab, parent, false);
		// Unity names a clone after its prefab plus "(Clone)"; this restores the plain name for
		// lookups.
		go.name = prefab.name;
		return go;
	}

	static void Keep(GameObject go)
	{
		Object.DontDestroyOnLoad(go);
	}

	static GameObject Ui(string name, Transform parent)
	{
		var go = new GameObject(name);
		// The RectTransform is added before parenting so the object joins the canvas as a UI
		// element.
		go.AddComponent<RectTransform>();
		go.transform.SetParent(parent, false);
		return go;
	}

	static TextMeshProUGUI Label(string name, Transform parent)
	{
		return Ui(name, parent).AddComponent<TextMeshProUGUI>();
	}

	static Image Img(string name, Transform parent)
	{
		return Ui(name, parent).AddComponent<Image>();
	}

	static GameObject ButtonTo(string name, Transform parent, Object target, string method, string argument = null)
	{
		var go = Ui(name, parent);
		// The Image gives the Button a graphic.
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		// With no target the button has no persistent call, so Press will send OnClick instead.
		if (target != null)
			Call(button.onClick, target, method, argument);
		return go;
	}

	// A revive offer panel: a Showable sliding between two markers, its countdown and its button.
	static Showable Offer(string name, Transform parent, Object target, string method, string argument = null)
	{
		var go = ButtonTo(name, parent, target, method, argument);
		// Inactive until the Showable and its countdown are attached.
		go.SetActive(false);
		var show = go.AddComponent<Showable>();
		// The shown and hidden markers are siblings of the panel, not its children.
		show.showGO = Ui(name + "Shown", parent);
		show.hideGO = Ui(name + "Hidden", parent);
		show.realTime = true;
		show.showed = false;
		go.AddComponent<reviveButtonTime>().label = Label("Timer", go.transform);
		return show;
	}

	static void Call(UnityEventBase e, Object target, string method, string argument = null)
	{
		// Only records the target, method name and optional text argument. Nothing is resolved or
		// checked here.
		e.calls.Add(new PersistentCall { target = target, method = method, argument = argument });
	}

	static void Set(object target, string field, object value)
	{
		// Walks from the runtime type up through its base types and sets the first field with this
		// name.
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		// Reached when no type in the chain declares the field.
		throw new MissingFieldException(target.GetType().Name, field);
	}

	static void ClearStatic(Type type, string field)
	{
		var f = type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		// A type without the field is left alone.
		if (f != null)
			f.SetValue(null, null);
	}
}

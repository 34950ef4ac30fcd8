/*
 * Runs one scripted session on top of GameHost and prints what the game shows along the way. Main
 * reads its options, boots, then runs Race and Shop in that order before quitting. Shop starts
 * from the lobby, so Race ends by pressing the finish window's menu button and waiting to return
 * there. Every wait steps game frames through GameHost.Run or RunUntil, not real time, and each
 * RunUntil gives up after 10 game seconds.
 */
using System;
using System.Linq;
using ObreDor;
using UnityEngine;

/// <summary>
/// The start: boots the game, races one mission from the lobby's start button to the finish window, buys an
/// item in the car shop and quits. Arguments: --mission N --seconds S --item ID --revive gold|video --data DIR.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// int.Parse throws on a value that is not a whole number.
		int mission = int.Parse(Arg(args, "--mission", "0"));
		// Invariant culture makes "2.5" parse the same way whatever the machine's locale.
		float seconds = float.Parse(Arg(args, "--seconds", "15"), System.Globalization.CultureInfo.InvariantCulture);
		string item = Arg(args, "--item", "ColorRed");
		// Any value other than "gold" means a video revive.
		var revive = Arg(args, "--revive", "video") == "gold" ? ReviveReason.Gold : ReviveReason.Video;

		// The device's own save folder (UNITY_PERSISTENT_DATA_PATH or the default) unless --data names another.
		GameHost.Boot(Arg(args, "--data", Application.persistentDataPath));
		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", car " + DataModel.Inventory.CurrentCar.id
			+ ", gold " + (int)DataModel.PlayerInfo.Gold + ", level " + LevelManager.Instance.Level);

		Race(mission, seconds, revive);
		Shop(item);

		Application.Quit();
		// Reports the prefs.json path in the save folder and flags it when the file is not there
		// after Quit.
		Console.WriteLine("Quit: saved to " + System.IO.Path.Combine(Application.persistentDataPath, "prefs.json")
			+ (System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "prefs.json")) ? "" : " (missing!)"));
		return 0;
	}

	static void Race(int mission, float seconds, ReviveReason revive)
	{
		var lobby = InstancePool.Get<LobbyMap>();
		// Out-of-range numbers are clamped. With five picks, --mission 99 takes the last one and
		// -3 takes the first.
		var pick = lobby.picks[Mathf.Clamp(mission, 0, lobby.picks.Length - 1)];
		// A locked mission is swapped for the lobby's current one.
		if (pick.pickState == MissionPick.State.LOCKED)
		{
			Console.WriteLine("Lobby: mission " + pick.missionData.index + " is locked; take the lobby's current mission " + lobby.CurrentPickIndex);
			pick = lobby.picks[lobby.CurrentPickIndex];
		}
		// A null pointer event stands in for the tap; half a second of frames lets the selection
		// show.
		pick.OnPointerClick(null);
		GameHost.Run(0.5f);
		var data = pick.missionData;
		Console.WriteLine("Lobby: mission " + data.index + " (" + pick.pickState + "): " + lobby.currentPick.Description.text
			+ ", " + data.distanceKm + " km in " + data.timeLeftSec + " s, prize " + (int)data.Prize);

		// Only the button that matches the chosen mission is active, and it is the one pressed.
		var button = new[] { lobby.raceEasyButton, lobby.raceDifficultButton }.First(b => b.activeSelf);
		int goldBefore = DataModel.PlayerInfo.Gold;
		Console.WriteLine("Press " + button.name + " (gold before the race: " + goldBefore + ")");
		GameHost.Press(button.GetComponent<StartRaceButton>());

		// Pressing start may first open a booster window. When it does, the race starts from that
		// window's own button.
		var booster = Windows.GetLastWindow();
		if (booster != null && booster.type == WindowType.Booster)
		{
			Console.WriteLine("Booster window opened; press its start button");
			GameHost.Press(booster.GetComponentInChildren<SimpleStartRaceButton>());
		}
		// Waits for the race scene and the player car together, since the car appears after the
		// scene loads.
		GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CITY_DAY && PlayerControl.instance != null, 10f);
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", car " + PlayerControl.instance.name);
		var race = DataModel.RaceManager.CurrentRace;
		var manager = GamePlayManager.instance;

		float t0 = Time.time;
		// The car becomes active once the start lights finish; the elapsed time measures that
		// wait.
		GameHost.RunUntil(() => PlayerControl.instance.isActive, 10f);
		Console.WriteLine("Start lights green after " + (Time.time - t0).ToString("F1") + " s: the car drives");

		Drive(seconds, race);
		Console.WriteLine("Traffic spawned: " + InstancePool.Get<TrafficGenerator>().carList.Count + " cars near the player");

		// A first crash run ends the race, a revive is taken, and driving continues for a third of
		// the time.
		if (!manager.IsGameOver())
		{
			CrashUntilOver(manager, race);
			Console.WriteLine("Revive offer: cost " + (int)race.ReviveCost + " gold, take it for " + revive);
			var reviveManager = ReviveManager.Instance;
			// The chosen revive is pressed first. If the race is still over afterwards, that
			// revive was refused and the free video is used.
			GameHost.Press(revive == ReviveReason.Gold ? reviveManager.reviveGoldGO : reviveManager.reviveFreeGO);
			if (manager.IsGameOver())
			{
				Console.WriteLine("Revive for " + revive + " refused (" + race.CanRevive(revive) + "), take the video");
				GameHost.Press(reviveManager.reviveFreeGO);
			}
			Console.WriteLine("Revived: health " + race.Health + ", gold " + (int)DataModel.PlayerInfo.Gold + ", status " + race.Status);
			Drive(seconds / 3f, race);
		}
		// Runs after a revive, or when the race never ended. A second crash run ends it, and this
		// time the player gives up through the finish button.
		if (!manager.IsGameOver())
		{
			CrashUntilOver(manager, race);
			Console.WriteLine("Give up: press " + ReviveManager.Instance.finishGO.name);
			GameHost.Press(ReviveManager.Instance.finishGO);
		}
		else
			Console.WriteLine("Race over: " + race.Status);
		// Five seconds leave time for the finish window to appear and fill its labels.
		GameHost.Run(5f);

		var finish = GameHost.Find<FinishWindowManager>();
		Console.WriteLine("Finish window: " + finish.caption.text);
		foreach (var label in new[] { finish.distanceValue, finish.distanceGold, finish.nearMissesValue, finish.nearMissesGold,
			finish.maxcomboValue, finish.maxcomboGold, finish.opposingLaneValue, finish.opposingLaneGold, finish.scoresValue,
			finish.carBonus, finish.carBonusGold, finish.boosterBonus, finish.finalCashValue })
			Console.WriteLine("  " + label.name + ": " + label.text);
		Console.WriteLine("Gold before " + goldBefore + ", after " + (int)DataModel.PlayerInfo.Gold + " (race paid " + (int)race.Gold + ")");
		Console.WriteLine("Level " + LevelManager.Instance.Level);

		// The true argument also searches inactive children for the menu button.
		var menu = finish.GetComponentsInChildren<LoadLevelOnClick>(true).FirstOrDefault();
		GameHost.Press(menu);
		GameHost.RunUntil(() => InstancePool.Get<LobbyMap>() != null, 10f);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
	}

	static void Drive(float seconds, Race race)
	{
		// Stops at the end time or at game over, whichever comes first.
		float end = Time.time + seconds;
		float next = Time.time;
		while (Time.time < end && !GamePlayManager.instance.IsGameOver())
		{
			// Reports every 3 game seconds, starting at once. A 15 s drive prints at about 0, 3,
			// 6, 9 and 12 s.
			if (Time.time >= next)
			{
				var view = GameScoresView.instance;
				Console.WriteLine("  t " + race.RaceTimer.ElapsedTime.ToString("F0") + " s: speed " + PlayerControl.instance.control.currentSpeed.ToString("F2")
					+ ", distance " + view.distanceLabel.text + " km, points " + view.scoresLabel.text + ", near misses " + (int)race.nearMissCombos
					+ ", health " + race.Health);
				next += 3f;
			}
			// Steps in 0.1 s chunks, so the end is overshot by at most one chunk.
			GameHost.Run(0.1f);
		}
	}

	static void CrashUntilOver(GamePlayManager manager, Race race)
	{
		var car = PlayerControl.instance.gameObject;
		var traffic = InstancePool.Get<TrafficGenerator>();
		int hits = 0;
		// Stops after 600 contacts, which at one frame each is 20 game seconds.
		while (!manager.IsGameOver() && hits < 600)
		{
			// Picks the nearest live traffic car by squared distance, which orders the same as
			// true distance.
			var other = traffic.carList.Where(m => m != null)
				.OrderBy(m => (m.transform.position - car.transform.position).sqrMagnitude).FirstOrDefault();
			// With no traffic left, the car hits the manager's object instead.
			GameHost.Crash(car, other != null ? other.gameObject : manager.gameObject);
			GameHost.Run(1f / 30f);
			hits++;
		}
		Console.WriteLine("Crash: " + hits + " contact(s), health " + race.Health + ", status " + race.Status);
		GameHost.Run(0.5f);
	}

	static void Shop(string itemId)
	{
		var store = InstancePool.Get<LobbyMap>().GoStoreButton;
		// The lobby shows the store button only for some missions. Without it, the car shop is
		// loaded directly.
		bool toGarage = store.activeSelf;
		if (toGarage)
		{
			Console.WriteLine("Press " + store.name + " (the mission needs power " + InstancePool.Get<LobbyMap>().currentPick.missionData.powerNeeded + ")");
			GameHost.Press(store);
		}
		else
		{
			Console.WriteLine("The lobby shows no store button (the mission is easy for the car): load the car shop");
			Loading.LoadScene(Constants.Scenes.CAR_SHOP);
		}
		GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f);
		GameHost.Run(1.5f);
		var observer = GameHost.Find<CurrentCarObserver>();
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", car " + observer.carName.text + " T" + observer.carTier.text
			+ " rank " + observer.carRank.text + ", gold " + (int)DataModel.PlayerInfo.Gold
			+ (toGarage ? ", shop opened on " + InstancePool.Get<BuyItemPanel>().Title.text : ""));
		// Opening the shop from the store shows a preview; Revert undoes it before buying.
		if (toGarage)
		{
			InstancePool.Get<BuyItemPanel>().Revert();
			Console.WriteLine("Revert the preview: car " + observer.carName.text);
		}

		// A null id means the first Color item. Otherwise the catalogue names the directory that
		// holds the item.
		var directory = itemId == null ? BuyableItemType.Color.ToString() : AssetsLoader.GetItemDirectory(itemId);
		if (directory == null)
		{
			Console.WriteLine("The catalogue has no item " + itemId);
			return;
		}
		// The directory name must match a BuyableItemType name exactly, because Enum.Parse throws
		// otherwise.
		var type = (BuyableItemType)Enum.Parse(typeof(BuyableItemType), directory);
		var list = GameHost.ShowShopList(type);
		Console.WriteLine("Shop " + type + ": " + string.Join(", ", list.mButtons.Select(b => b.itemView.Id + " " + b.itemView.BuyableItem.price.gold)));
		// The item is matched by id within the shop list of its own type.
		var button = list.mButtons.FirstOrDefault(b => itemId == null || b.itemView.Id == itemId);
		if (button == null)
		{
			Console.WriteLine("No item " + itemId + " in the shop");
			return;
		}
		GameHost.Press(button);
		var panel = InstancePool.Get<BuyItemPanel>();
		int gold = DataModel.PlayerInfo.Gold;
		Console.WriteLine("Panel: " + panel.Title.text + ", price " + panel.PriceLabel.text + (panel.BuyButton.activeSelf ? ", press Buy" : ", press Install"));
		// Buy is pressed for an item not yet owned, Install for one that is.
		GameHost.Press(panel.BuyButton.activeSelf ? panel.BuyButton : panel.InstallButton);
		GameHost.Run(1f);
		var bought = button.itemView.BuyableItem;
		var window = Windows.GetLastWindow();
		Console.WriteLine("Bought " + bought.id + ": owned " + DataModel.Inventory.IsInInventory(bought) + ", installed " + DataModel.Inventory.IsInstalled(bought)
			+ (window != null ? ", window " + window.type : "") + ", gold " + gold + " -> " + (int)DataModel.PlayerInfo.Gold);
	}

	static string Arg(string[] args, string name, string fallback)
	{
		int i = Array.IndexOf(args, name);
		// Returns the value after the option, or the fallback when the option is missing or last.
		// For ["--seconds","20"] it returns "20"; for ["--seconds"] it returns the fallback.
		return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
	}
}

/*
 * Binds the in-race HUD to the current Race. On Start it subscribes to the health, distance and
 * points events and calls each handler once to show starting values. On destroy it unsubscribes
 * from whatever race is current at that time. The handlers also report score and distance deltas
 * to analytics; the first calls report 0.
 */
using ObreDor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameScoresView : MonoBehaviour
{
	public static GameScoresView instance;

	public TextMeshProUGUI scoresLabel;
	public TextMeshProUGUI distanceLabel;
	public Slider healthSlider;

	void Start() {
		var race = DataModel.RaceManager.CurrentRace;
		if (race == null)
			return;

		// The static instance is set only when a race exists. GamePlayManager reads the score
		// label through it.
		instance = this;
		race.HealthChangedEvent += RaceOnHealthChangedEvent;
		race.DistanceChangedEvent += RaceOnDistanceChangedEvent;
		race.PointsChangedEvent += RaceOnPointsChangedEvent;
		RaceOnPointsChangedEvent(race, 0);
		RaceOnDistanceChangedEvent(race, 0);
		RaceOnHealthChangedEvent(race);
	}

	void OnDestroy() {
		if (DataModel.RaceManager == null)
			return;
		
		var race = DataModel.RaceManager.CurrentRace;
		if (race == null)
			return;

		race.HealthChangedEvent -= RaceOnHealthChangedEvent;
		race.DistanceChangedEvent -= RaceOnDistanceChangedEvent;
		race.PointsChangedEvent -= RaceOnPointsChangedEvent;
	}

	void RaceOnPointsChangedEvent (Race race, float delta) {
		int points = (int)((float)race.Points);
		GameAnalyticsEvents.ReportScore(delta);
		scoresLabel.text = points.ToString();
	}
	
	void RaceOnDistanceChangedEvent (Race race, float delta) {
		GameAnalyticsEvents.ReportDistance(delta);
		// The spaces in the format are literal characters between digit groups, and Trim strips
		// any left at the ends.
		distanceLabel.text = race.Distance.ToString("# ### ### ##0.00").Trim();
	}

	void RaceOnHealthChangedEvent (Race race) {
		healthSlider.value = GameSystem.mapRange(0, race.StartingHealth, 0, 1, race.Health);
	}
}

/*
 * Runs a race and checks that the HUD follows the game. The points, distance, health bar, blood
 * overlay and mission clock should track GamePlayManager and the race timer. The steering slider
 * should drive the wheel and ease back toward the centre only when the pointer that pressed it is
 * released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HudTests : TestBase
{
    [Fact]
    public void HudFollowsPointsDistanceHealthAndTheMissionClock()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        GameHost.Run(3f);
        var view = GameScoresView.instance;
        Assert.True(race.Distance > 0);
        // Points are truncated to an integer through the float cast before they are shown.
        Assert.Equal(((int)(float)race.Points).ToString(), view.scoresLabel.text);
        // The custom format groups digits with spaces and keeps two decimals; for short numbers
        // the unused "#" groups still leave their literal spaces, which Trim removes.
        Assert.Equal(race.Distance.ToString("# ### ### ##0.00").Trim(), view.distanceLabel.text);

        GamePlayManager.instance.DecHealth(race.StartingHealth / 4);
        // Losing a quarter of the starting health puts the bar at 0.75.
        Assert.Equal(0.75f, view.healthSlider.value, 3);
        Assert.True(GamePlayManager.instance.bloodTexture.enabled);
        GameHost.Run(0.6f);
        // The blood overlay shows on damage and is gone again within 0.6 seconds.
        Assert.False(GamePlayManager.instance.bloodTexture.enabled);

        var clock = GameHost.Find<RaceTimeManager>();
        Assert.Equal(race.RaceTimer.secondsLeft.FormatMinuteTime(), clock.ui.text);
        Assert.Equal((race.raceDistance - race.Distance).FormatFloat(), clock.distance.text);
        Assert.True(race.RaceTimer.secondsLeft < 120);
        Assert.False(clock.audioSource.isPlaying);
        race.RaceTimer.secondsLeft = 10f;
        race.RaceTimer.StartTimer(10f);
        GameHost.Run(1.5f);
        Assert.Equal(Color.red, clock.ui.color);
        // With 10 seconds left, the clock turns red and its warning sound plays.
        Assert.True(clock.audioSource.isPlaying);
    }

    [Fact]
    public void DraggingTheSteeringSliderTurnsTheWheelAndReleaseCentresIt()
    {
        Play.Boot(dataPath);
        Play.StartRace();
        PlayerControl.instance.isActive = false;
        var go = new GameObject("Steer");
        var slider = go.AddComponent<SliderCentric>();
        var wheel = new GameObject("Wheel").AddComponent<SteerengWheel>();
        wheel.slider = slider;
        var drag = new PointerEventData(null) { pointerId = 1, delta = new Vector2(10, 2) };
        GameHost.Run(0.1f);
        slider.OnPointerDown(drag);
        slider.OnDrag(drag);
        Assert.Equal(0.5f, SliderCentric.steerValue);

        GameHost.Run(0.2f);
        slider.OnDrag(drag);
        Assert.Equal(0.7f, SliderCentric.steerValue, 3);
        slider.OnDrag(new PointerEventData(null) { delta = new Vector2(0, 200) });
        Assert.Equal(1.34f, SliderCentric.steerValue, 3);
        GameHost.Run(0.05f);
        Assert.Equal(-151.2f, Mathf.DeltaAngle(0, wheel.transform.eulerAngles.z), 1);

        slider.OnPointerUp(new PointerEventData(null) { pointerId = 2 });
        GameHost.Run(0.5f);
        // A release by a different pointer id is ignored, so the value stays where the drag left
        // it.
        Assert.Equal(1.34f, SliderCentric.steerValue, 3);
        slider.OnPointerUp(drag);
        GameHost.Run(1.2f);
        // The tween's last step lands after the copy into steerValue and its OnComplete stops the copying,
        // so the value rests one frame short of the centre.
        Assert.InRange(SliderCentric.steerValue, 0.5f, 0.53f);
        Assert.InRange(Mathf.DeltaAngle(0, wheel.transform.eulerAngles.z), -5.5f, 0f);
    }
}

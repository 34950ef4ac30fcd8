/*
 * Checks traffic and the near-miss combo. Live traffic must spawn, follow its lane and score near
 * misses shown by the combo display. The second test drives ComboManager by hand to trace rewards,
 * the combo timeout and the maximum combo. A wrecked car behind the player is removed from the
 * traffic list.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficTests : TestBase
{
    /// <summary>
    /// The object stays inactive until the slider, label and canvas are set, so the combo is
    /// enabled with all its fields filled.
    /// </summary>
    static ComboVisual Combo()
    {
        var go = new GameObject("Combo");
        go.SetActive(false);
        var combo = go.AddComponent<ComboVisual>();
        combo.slider = go.AddComponent<Slider>();
        combo.label = go.AddComponent<TextMeshProUGUI>();
        combo.canvas = go.AddComponent<CanvasGroup>();
        go.SetActive(true);
        return combo;
    }

    [Fact]
    public void TrafficSpawnsOnTheRoadAndPassingCloseScoresANearMiss()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        var combo = Combo();
        var traffic = InstancePool.Get<TrafficGenerator>();
        Assert.True(GameHost.RunUntil(() => race.nearMissCombos > 0, 20f));
        Assert.NotEmpty(traffic.carList);
        // The first near miss is worth at least 5 gold.
        Assert.True(race.NearMissMoney >= 5);
        Assert.StartsWith(Localization.Get("ComboKey").ToUpper() + " x", combo.label.text);
        Assert.Equal(1f, combo.canvas.alpha);

        // A same-way car's body follows its target along the lane, its anchor on the target.
        var car = traffic.carList.First(m => m != null && m.isAlive && !m.isreversed && m.target != null);
        float offset = car.getOffset();
        var from = car.transform.position;
        GameHost.Run(0.5f);
        float moved = car.getOffset() - offset;
        // In 0.5 s the offset grows by speed × 0.5 within half a unit, and the car's z moves by
        // the same amount.
        Assert.InRange(moved, car.m_speed * 0.5f - 0.5f, car.m_speed * 0.5f + 0.5f);
        Assert.Equal(moved, car.transform.position.z - from.z, 2);
        Assert.Equal(0f, (car.transform.TransformPoint(car.GetComponent<HingeJoint>().anchor) - car.target.position).magnitude, 3);

        // A wrecked car behind the camera is dropped.
        Assert.True(GameHost.RunUntil(() => traffic.carList.Any(m => m.isAlive && m.getOffset() < PlayerControl.instance.carDistance - 30), 20f));
        var wreck = traffic.carList.First(m => m.isAlive && m.getOffset() < PlayerControl.instance.carDistance - 30);
        // Marking the car dead lets the generator drop it within 0.1 s.
        wreck.isAlive = false;
        GameHost.Run(0.1f);
        Assert.DoesNotContain(wreck, traffic.carList);
    }

    [Fact]
    public void NearMissChainRaisesTheRewardUntilTheComboRunsOut()
    {
        Play.Boot(dataPath);
        Race.raceCombos = new RaceCombos();
        var race = DataModel.RaceManager.StartRace();
        var combo = Combo();
        var chain = ComboManager.getInstance();
        // The chain is broken first so that counting starts from zero.
        chain.breakNearMissCombo();
        GameHost.Run(0.1f);

        chain.AddNearMissCombo();
        chain.AddNearMissCombo();
        Assert.Equal(3, chain.AddNearMissCombo());
        // Combos 1, 2 and 3 pay 5, 9 and 11, which makes 25 gold.
        Assert.Equal(5 + 9 + 11, (int)race.NearMissMoney);
        Assert.Equal(3, (int)race.maxCombo);
        Assert.EndsWith(" x3!", combo.label.text);

        GameHost.Run(0.3f);
        // After 0.3 s without a near miss the display has faded and the chain has run out, so the
        // break returns 0.
        Assert.Equal(0f, combo.canvas.alpha);
        Assert.Equal(0, chain.breakNearMissCombo());
        Assert.Equal(1, chain.AddNearMissCombo());
        // maxCombo keeps the best chain of 3.
        Assert.Equal(3, (int)race.maxCombo);

        // A combo display that is gone no longer follows the chain.
        Object.Destroy(combo.gameObject);
        Host.Step(0.02f);
        // The chain rises to 2 here, but the destroyed display's label keeps the x1 from before.
        chain.AddNearMissCombo();
        Assert.EndsWith(" x1!", combo.label.text);
    }
}

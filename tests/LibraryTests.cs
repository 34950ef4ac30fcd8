/*
 * Unit tests for the shared helper library: collider overlap events, easing and curve transitions,
 * oriented boxes, math and system extensions, seeded and keyed random draws, GameObject
 * reparenting, and Result error forwarding. Each test builds its own objects and, where frames
 * matter, advances time with Frames or Host.Step. The tests share no state with one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ME;
using B = ME.MEMath.Bounds;

public class LibraryTests : TestBase
{
    [Fact]
    public void ColliderReportsTheCarReachingAnObstacleEveryStepItOverlaps()
    {
        var wall = new GameObject("Wall").AddComponent<MECollider>();
        // The wall sits 10 units ahead and is turned 45 degrees, so the car's 2x1x4 box at the
        // origin does not reach it.
        wall.transform.position = new Vector3(0, 0, 10);
        wall.transform.rotation = Quaternion.Euler(0, 45, 0);
        var car = new GameObject("Car").AddComponent<MECollider>();
        car.additionalSizeActive = true;
        car.size = new Vector3(2, 1, 4);
        car.waitForObjectCollision = wall;
        int hits = 0;
        car.eventOnObjectCollision = c => hits++;
        Frames(0.1f);
        Assert.Equal(0, hits);
        // At z = 8 the car's front half-length of 2 reaches the wall's position. A count of at
        // least four within 0.1 s expects the event on every overlapping step, not only once on
        // entry.
        car.transform.position = new Vector3(0, 0, 8);
        Frames(0.1f);
        Assert.True(hits >= 4);
    }

    [Fact]
    public void EasingsStartAtStartEndAtTargetAndPinAfterDuration()
    {
        // Every public field of ME.Ease is cast to EaseTransition, so a field of any other type
        // would make this loop throw.
        foreach (var f in typeof(ME.Ease).GetFields())
        {
            var e = (ME.EaseTransition)f.GetValue(null);
            // Exponential, elastic, back and bounce curves are only checked to 0.02, and the
            // others to 1e-4.
            bool expo = f.Name.Contains("Expo") || f.Name.Contains("Elastic") || f.Name.Contains("Back") || f.Name.Contains("Bounce");
            // The arguments are start, change, time and duration: at time 0 the result is the
            // start 3, and at time 2 it is 3 + 10 = 13.
            Assert.Equal(3, e.interpolate(3, 10, 0, 2), expo ? 0.02 : 1e-4);
            Assert.Equal(13, e.interpolate(3, 10, 2, 2), expo ? 0.02 : 1e-4);
            // A time of 9, past the duration of 2, must give the same value as the end, so easings
            // clamp instead of extrapolating.
            Assert.Equal(e.interpolate(3, 10, 2, 2), e.interpolate(3, 10, 9, 2), 1e-4);
        }
        // Half the duration with change 10 gives: Linear 0.5 → 5, OutQuad 1 − 0.5² → 7.5, OutCubic
        // 1 − 0.5³ → 8.75, InSine 1 − cos(π/4) ≈ 0.293 → 2.93.
        Assert.Equal(5, ME.Ease.Linear.interpolate(0, 10, 1, 2), 4);
        Assert.Equal(7.5, ME.Ease.OutQuad.interpolate(0, 10, 1, 2), 4);
        Assert.Equal(5, ME.Ease.InOutQuad.interpolate(0, 10, 1, 2), 4);
        Assert.Equal(8.75, ME.Ease.OutCubic.interpolate(0, 10, 1, 2), 4);
        Assert.Equal(2.93, ME.Ease.InSine.interpolate(0, 10, 1, 2), 2);
    }

    [Fact]
    public void CurveTransitionsSpanTheCurvesOwnTime()
    {
        var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.25f), new Keyframe(2, 1));
        // The curve runs from time 0 to 2, the same as the duration, so time 1 reads 0.25: 10 +
        // 0.25 × 10 = 12.5.
        Assert.Equal(10 + 2.5f, new ME.CurveTransition(curve).interpolate(10, 10, 1, 2), 2);
        Assert.Equal(20, new ObreDor.MELegacy.CurveTransition(curve).interpolate(10, 10, 2, 2), 2);
        // An empty curve evaluates to 0, leaving just the start value of 10.
        Assert.Equal(10, new ME.CurveTransition(new AnimationCurve()).interpolate(10, 10, 1, 2), 2);
    }

    [Fact]
    public void OrientedBoxesContainIntersectAndClamp()
    {
        // Bounds takes centre, size and Euler rotation; a 2x2x2 box has half-extent 1, and a point
        // exactly on the face counts as inside.
        var a = new B(Vector3.zero, new Vector3(2, 2, 2), Vector3.zero);
        Assert.True(a.Contains(new Vector3(1, 0, 0)));
        Assert.False(a.Contains(new Vector3(1.01f, 0, 0)));
        // Turning a 4x2x2 box 90 degrees about y moves its long axis onto z, so 1.9 along z is
        // inside and 1.9 along x is not.
        var r = new B(Vector3.zero, new Vector3(4, 2, 2), new Vector3(0, 90, 0));
        Assert.True(r.Contains(new Vector3(0, 0, 1.9f)));
        Assert.False(r.Contains(new Vector3(1.9f, 0, 0)));
        // An inside point is its own nearest point, while (5, 3, 0) is clamped onto the box at (1,
        // 1, 0).
        Assert.Equal(new Vector3(0.5f, 0, 0), a.GetNearestPoint(new Vector3(0.5f, 0, 0)));
        Assert.Equal(new Vector3(1, 1, 0), a.GetNearestPoint(new Vector3(5, 3, 0)));
        // A box centred at x = 2 with half-extent 1 touches a's face at x = 1, and touching counts
        // as intersecting.
        Assert.True(a.Intersects(new B(new Vector3(2, 0, 0), Vector3.one * 2, Vector3.zero)));
        // Along the diagonal, a reaches √2 ≈ 1.41, while the box turned 45 degrees about z starts
        // at 2.2·√2 − 1 ≈ 2.11, so the two are separated.
        Assert.False(a.Intersects(new B(new Vector3(2.2f, 2.2f, 0), Vector3.one * 2, new Vector3(0, 0, 45))));
    }

    [Fact]
    public void MathHelpersRoundScaleAndLayOut()
    {
        // -1.239 becomes -1.23, not -1.24, so the extra digits are cut rather than rounded.
        Assert.Equal(-1.23f, MathX.RoundBy2(-1.239f));
        // A zero divisor yields 0 instead of infinity; otherwise the result is a plain ratio, such
        // as 25 / 200 = 0.125.
        Assert.Equal(0, MathX.GetPerc(5f, 0f));
        Assert.Equal(0.125f, MathX.GetPerc(25f, 200f));
        Assert.Equal(-4, MathX.GetPercentFrom(-0.33f, 10));
        Assert.Equal(20, MathX.GetPercentFrom(25, 80));
        var p = MathX.ArrangeByCircle(1, 4, 360, 1);
        Assert.Equal(1, p.x, 4);
        Assert.Equal(0, p.y, 4);
        // Each axis snaps up to the next multiple of the cell: 7 goes to 10, and -7 goes to -5.
        Assert.Equal(new Vector2(10, -5), MathX.ByGrid(new Vector2(7, -7), new Vector2(5, 5)));
        MathX.GenerateTriangles(3, 2, out var tris);
        // Eight indices form two quads of four vertices; each quad gives triangles (0, 1, 2) and
        // (1, 3, 2), shifted by 4 for the second quad.
        Assert.Equal(new[] { 0, 1, 2, 1, 3, 2, 4, 5, 6, 5, 7, 6 }, tris);
        // The offset (-4, -5) in x/z from the centre (5, 5) turns 90 degrees about y to (-5, 4),
        // landing at x 0, z 9.
        var v = new Vector3(1, 0, 0).RotateAround(new Vector3(5, 0, 5), 90);
        Assert.Equal(0, v.x, 4);
        Assert.Equal(9, v.z, 4);
    }

    [Fact]
    public void SystemExtensionsCloneFormatAndPick()
    {
        var car = new CarBuyableItem { id = "CarBolt", buyableItemIds = new List<string> { "d1" } };
        car.price.gold = 700;
        // The copy keeps the price, but adding to its list leaves the original with one entry, so
        // the list is not shared.
        var copy = (CarBuyableItem)car.Clone();
        copy.buyableItemIds.Add("d2");
        Assert.Equal(700, copy.price.gold);
        Assert.Single(car.buyableItemIds);

        // Thousands are grouped with spaces, and a negative number is shown as 0.
        Assert.Equal("1 234 567", 1234567.FormatInteger());
        Assert.Equal("0", (-5).FormatInteger());
        Assert.Equal(3.14f, 3.14159f.Truncate(2));
        // 26 hours and 5 seconds prints as 02:00:05, so whole days are dropped from the hour
        // count.
        Assert.Equal("02:00:05", TimeSpan.FromHours(26).Add(TimeSpan.FromSeconds(5)).FormatHourTime());
        var d = new Dictionary<string, int>();
        Assert.True(d.CheckAndAdd("a", 1));
        // CheckAndAdd returns false for an existing key, yet the value is still replaced, as the
        // read of 2 that follows shows.
        Assert.False(d.CheckAndAdd("a", 2));
        Assert.Equal(2, d["a"]);
        // The index is chosen by weight: with {0, 5} only index 1 can win, and all-zero weights
        // also give index 1.
        Assert.Equal(1, SystemExtensions.GetRandom(new[] { 0, 5 }));
        Assert.Equal(1, SystemExtensions.GetRandom(new[] { 0, 0 }));
    }

    [Fact]
    public void SeededRandomRepeatsAndKeyedDrawsAvoidRepeats()
    {
        // PredictableRandomizer seeds Unity's generator; adding GameSystem afterwards must restore
        // the same state, so the next draw repeats a.
        new GameObject().AddComponent<PredictableRandomizer>();
        int a = UnityEngine.Random.Range(0, 1000);
        new GameObject().AddComponent<GameSystem>();
        Assert.Equal(a, UnityEngine.Random.Range(0, 1000));

        // The documented case: raw draws 2, 2, 2 in 0..3 give 2, 2, then 2 bumped and wrapped to 0.
        int seed = 0;
        while (!Draws(seed, () => UnityEngine.Random.Range(0, 3)).SequenceEqual(new[] { 2, 2, 2 })) seed++;
        // The GameSystem and PredictableRandomizer keyed draws, both under the same key, must give
        // the same corrected sequence.
        Assert.Equal(new[] { 2, 2, 0 }, Draws(seed, () => GameSystem.RandomRange(0, 3, "libTest")));
        Assert.Equal(new[] { 2, 2, 0 }, Draws(seed, () => PredictableRandomizer.RandomRange(0, 3, "libTest")));
    }

    static int[] Draws(int seed, Func<int> draw)
    {
        // The generator is reseeded before each batch, so the three draws depend only on seed and
        // not on earlier calls.
        UnityEngine.Random.seed = seed;
        return new[] { draw(), draw(), draw() };
    }

    [Fact]
    public void GameObjectHelpersReparentAndRelayer()
    {
        var parent = new GameObject();
        var child = new GameObject();
        var hidden = new GameObject();
        hidden.transform.parent = child.transform;
        hidden.SetActive(false);
        child.transform.localPosition = new Vector3(3, 3, 3);
        // Passing null detaches the object to the scene root.
        child.SetParent((GameObject)null);
        Assert.Null(child.transform.parent);
        parent.layer = 5;
        // Reparenting resets the local position to zero and copies the parent's layer to the
        // child, but not to the inactive grandchild.
        child.SetParent(parent);
        Assert.Equal(Vector3.zero, child.transform.localPosition);
        Assert.Equal(5, child.layer);
        Assert.Equal(0, hidden.layer);
        // SetLayers also reaches inactive descendants.
        parent.SetLayers(8);
        Assert.Equal(8, hidden.layer);
        // Destruction of the children is deferred, so the count drops only after a step has run.
        parent.transform.RemoveChildren();
        Assert.Equal(1, parent.transform.childCount);
        Host.Step(0.02f);
        Assert.Equal(0, parent.transform.childCount);
    }

    [Fact]
    public void ResultErrorsAreForwardedEvenWithoutCallback()
    {
        // A null value counts as an error, while a default int 0 does not.
        Assert.True(new Result<string>(null).HasError);
        Assert.False(new Result<int>(0).HasError);
        string got = null;
        // HandleError returns true on an error and passes a Result<int> that carries the same
        // message to the callback.
        Assert.True(Result<string>.RaiseError("boom").HandleError<int>(r => got = r.error));
        Assert.Equal("boom", got);
        // With no callback, an error still returns true; a success returns false.
        Assert.True(Result<string>.RaiseError("x").HandleError<int>(null));
        Assert.False(new Result<string>("ok").HandleError<int>(null));
    }
}

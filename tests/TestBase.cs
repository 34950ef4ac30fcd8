using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own prefs folder and a fresh stand-in scene.
/// </summary>
public abstract class TestBase : IDisposable
{
    protected readonly string dataPath;

    protected TestBase()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "racing-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Host.Reset(dataPath);
        UnityEngine.Random.seed = 1;
    }

    protected static void Frames(float seconds, float frame = 1f / 30f)
    {
        for (float t = 0; t < seconds; t += frame)
            Host.Step(frame);
    }

    /// <summary>
    /// Presses and releases Escape, a frame each.
    /// </summary>
    protected static void Escape()
    {
        Input.SetKey(KeyCode.Escape, true);
        Host.Step(0.02f);
        Input.SetKey(KeyCode.Escape, false);
        Host.Step(0.02f);
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}

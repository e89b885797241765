using System;
using System.IO;
using com.xstargame.sdk;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a fresh install: no objects, no saved PlayerPrefs, the SDK's default answers; the
/// log (Debug and the SDK stand-in) is captured.</summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Reset();
        File.Delete(PlayerPrefs.path);
        AdManager.firstAd = 1;
        U3dPlugin.Switches.Clear();
        U3dPlugin.Paid.Clear();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected void ClearLog()
    {
        log.GetStringBuilder().Clear();
    }

    protected int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }

    /// <summary>A new object holding T; an inactive object wakes only when activated, after its fields are set.</summary>
    protected static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go.AddComponent<T>();
    }
}

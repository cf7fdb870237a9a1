using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene anew, as the engine loads one, and reads what the game printed.
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        EngineLoop.Reset();
        Console.SetOut(log);
    }

    protected static GameObject Make(string name, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject;
    }

    protected static GameObject[] Many(string name, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, active)).ToArray();
}

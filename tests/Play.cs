using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, and plays it as a player would.
/// </summary>
static class Play
{
    public static Stage Start(int seed = 1, bool locked = false)
    {
        Engine.Quiet = true;
        Random.InitState(seed);
        Scene.Load(locked);
        Engine.Step();
        return Stage.instance;
    }

    public static void Click(string path)
    {
        Engine.Click(Engine.Find(path).Single());
    }

    public static bool Shown(string path)
    {
        return Engine.Find(path).Count > 0;
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static bool Asked(string line)
    {
        return Engine.History.Contains(line);
    }

    public static void Wait(float seconds)
    {
        Program.Run("wait " + seconds);
    }
}

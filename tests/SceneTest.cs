using System;
using UnityEngine;
using Xunit;

// The game's singletons and saved settings are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh install with the game's scene built and one frame run.</summary>
public abstract class SceneTest
{
    protected readonly GameScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        scene = new GameScene();
    }

    /// <summary>Seeds Random so that its next draws are the wanted ones.</summary>
    protected static void SeedFor(Func<bool> draws)
    {
        int seed = 0;
        do
        {
            UnityEngine.Random.InitState(++seed);
        } while (!draws());
        UnityEngine.Random.InitState(seed);
    }
}

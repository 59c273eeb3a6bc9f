using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh host: the stand-in's world and the scripts' static state reset.
public abstract class HostTest
{
    protected HostTest()
    {
        Engine.Reset();
        BossHealth.health = 30; BossHealthStart.bossLife = false;
        PauseMenuu.GameIsPaused = false; PauseMenuu.stop = false; SceneFader.fadeStop = false;
        PlayerHealth.health = 8; Restart.voice = 1; Restart.hujimi = 0; Score.scoreR = 0;
        SceneManager.buildScenes.AddRange(Scenes.Names);
    }

    protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static List<string> Played() => GManager.instance.GetComponent<AudioSource>().played.Select(a => a.name).ToList();

    protected static string Active => SceneManager.GetActiveScene().name;

    // Holds the keys for one frame, then lets go for one.
    protected static void Press(params string[] keys)
    {
        Engine.Hold(keys);
        Engine.Step();
        Engine.Hold();
        Engine.Step();
    }
}

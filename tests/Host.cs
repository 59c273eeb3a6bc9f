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
        SceneManager.buildScenes.AddRange(new[] { "Title", "Stage00", "StageSelect", "Stage01 1", "Stage01 2", "Stage01 Boss", "Ending" });
    }

    protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static GManager Manager()
    {
        var gm = Add<GManager>("GManager");
        gm.gameObject.AddComponent<AudioSource>();
        foreach (var f in typeof(GManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(gm, new AudioClip(f.Name));
        return gm;
    }

    protected static List<string> Played(Component c) => c.GetComponent<AudioSource>().played.Select(a => a.name).ToList();

    // Holds the keys for one frame, then lets go for one.
    protected static void Press(params string[] keys)
    {
        Engine.Hold(keys);
        Engine.Step();
        Engine.Hold();
        Engine.Step();
    }
}

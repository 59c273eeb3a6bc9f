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
        GManager.instance = null; Reference.refe = null;
        BossHealth.health = 30; BossHealthStart.bossLife = false;
        PauseMenuu.GameIsPaused = false; PauseMenuu.stop = false; SceneFader.fadeStop = false;
        PlayerHealth.health = 8; Restart.voice = 1; Restart.hujimi = 0; Score.scoreR = 0; Tally.made = 0;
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

    // Steps the frames and returns the least and greatest x the object reached.
    protected static (float min, float max) Sweep(Transform t, int frames)
    {
        float min = t.position.x, max = min;
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            min = Math.Min(min, t.position.x);
            max = Math.Max(max, t.position.x);
        }
        return (min, max);
    }

    // Holds the keys for one frame, then lets go for one.
    protected static void Press(params string[] keys)
    {
        Engine.Hold(keys);
        Engine.Step();
        Engine.Hold();
        Engine.Step();
    }
}

// Counts the copies made of a prefab that carries it.
public class Tally : MonoBehaviour
{
    public static int made;
    void Awake() => made++;
}

public static class Wiring
{
    // Fills what a test leaves empty on a script: prefabs and clips by field name, its own
    // transform, and the body, animator, sprite and restraint parts on its object.
    public static T Wire<T>(this T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
        {
            if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
            Type t = f.FieldType;
            object v = t == typeof(GameObject) ? Scenes.Prefab(f.Name)
                : t == typeof(AudioClip) ? new AudioClip(f.Name)
                : t == typeof(Transform) ? c.transform
                : t == typeof(Rigidbody2D) || t == typeof(Animator) || t == typeof(SpriteRenderer) || t == typeof(EnemyRestraint)
                    ? c.GetComponent(t) ?? c.gameObject.AddComponent(t).Wire()
                : null;
            if (v != null) f.SetValue(c, v);
        }
        return c;
    }

    // Sets a serialized private field, as the editor would.
    public static T Set<T>(this T c, string field, object value) where T : Component
    {
        c.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, value);
        return c;
    }
}

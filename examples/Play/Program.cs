using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each line names the keys held for one step and, last, how many frames it lasts ("right 30");
// an empty line is one frame with nothing held, and a lone number is that many such frames
// (a lone single digit is the key). After each line, one status line.
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Engine.Step();
        var clips = new PlayerClips();
        Report();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            if (keys.Count > 0 && int.TryParse(keys[^1], out int n) && (keys.Count > 1 || keys[0].Length > 1))
            {
                frames = n;
                keys.RemoveAt(keys.Count - 1);
            }
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Engine.Hold(keys.ToArray());
                Engine.Step();
                clips.Tick(Reference.refe == null ? null : Reference.refe.pc);
            }
            Report();
        }
    }

    static int logged;

    // The errors the log has gained, to standard error as the engine's console shows them, then the status line.
    static void Report()
    {
        foreach (string entry in Debug.log.Skip(logged).Where(l => l.StartsWith("Error: "))) Console.Error.WriteLine(entry);
        logged = Debug.log.Count;
        Console.WriteLine(Status());
    }

    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        var audio = GManager.instance.GetComponent<AudioSource>();
        string played = string.Join(",", audio.played.Select(c => c.name));
        audio.played.Clear();
        if (Reference.refe == null) return $"{scene} | LP {GManager.instance.LP} | clips [{played}]";
        GameObject score = GameObject.Find("Score");
        return $"{scene} | player {Reference.refe.player.transform.position} | health {PlayerHealth.health} | LP {GManager.instance.LP}"
            + $" | score {(score == null ? "-" : score.GetComponent<TextMeshPro>().text)} | restrained {Reference.refe.pr.restraint} | clips [{played}]";
    }
}

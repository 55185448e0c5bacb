using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Test helpers: a fresh engine, the host's scenes, and typed host commands.</summary>
public static class Harness
{
    /// <summary>Resets the engine and loads the scene as the host would, after the splash's sound
    /// manager when asked.</summary>
    public static void Load(string scene, bool withSound = true)
    {
        Engine.Reset();
        Scenes.Register();
        if (withSound) { SceneManager.LoadScene("Splash"); Engine.Frame(0); }
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
    }

    /// <summary>The splash's sound manager, then GamePlayScene on the level, its Starts run.</summary>
    public static void Play(int level, int total = 10)
    {
        Load("Splash", false);
        PlayerPrefs.SetInt("levelno", level);
        PlayerPrefs.SetInt("totallevelsno", total);
        SceneManager.LoadScene("GamePlayScene");
        Engine.Frame(0);
        Engine.Frame(0);
    }

    /// <summary>Runs host commands, one a line.</summary>
    public static void Do(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            string[] w = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0) Program.Command(w);
        }
    }

    public static GameObject Obj(string name) { return Program.Find(name); }
    public static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }
}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with nothing stored, time running and the menu loaded from the example's scenes.</summary>
public abstract class GameTest
{
    static GameTest() => Scenes.Register();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Load(0);
    }

    protected static GuiManager Gui => GuiManager.instance;
    protected static WaveSpawner Spawner => WaveSpawner.instance;
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>Stores the keys, loads the scene and plays its first frames.</summary>
    protected static void Load(int scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Application.LoadLevel(scene);
        Host.Play(0.04f);
    }

    protected static string Logged(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>Places a copy of one of the spawner's enemy prefabs in front of the player, as a wave does.</summary>
    protected static GameObject Spawn(int prefab, float distance) =>
        UnityEngine.Object.Instantiate(Spawner.zombieToSpawm[prefab], new Vector3(0, 0, distance), Quaternion.identity);

    protected static bool Plays(GameObject enemy, string state) =>
        enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
}

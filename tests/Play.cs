using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as a player does, through the example's scenes.</summary>
static class Play
{
    /// <summary>
    /// A run in the scene after a first run that wrote the defaults; the saved progress can be
    /// changed in between. The store answers unpaid.
    /// </summary>
    public static string Start(string scene, Action progress = null)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Billing.AnswerPaidForTests = false;
        Host.Start("PlayerSelect");
        progress?.Invoke();
        PlayerPrefs.Save();
        return Run(scene);
    }

    public static string Level(int level) => Start("prototype", () => PlayerPrefs.SetInt("CurrentCurrentLevel", level));

    /// <summary>A new run that keeps the saved progress.</summary>
    public static string Run(string scene) => Printed(() => Host.Start(scene));

    /// <summary>What the commands print: the stand-ins' lines and the screen after each command.</summary>
    public static string Do(params string[] commands) => Printed(() => string.Concat(commands.Select(Host.Do)));

    static string Printed(Func<string> run)
    {
        var before = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { printed.Write(run()); }
        finally { Console.SetOut(before); }
        return printed.ToString();
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Scene => SceneManager.GetActiveScene().name;
}

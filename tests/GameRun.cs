using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does (its own scene builder, its typed commands) on a saved-data file
/// of the test's own, and reads back what the host prints.
/// </summary>
public static class GameRun
{
    /// <summary>
    /// A fresh start: the engine's world is cleared, the plain singletons are dropped (as a new process
    /// would), the scene is built, and the logo and openings run until the main menu is up. The same
    /// prefs file given twice is a restart that keeps the saved data.
    /// </summary>
    public static string Start(string prefs = null, float seconds = 20f)
    {
        prefs = prefs ?? NewPrefs();
        PlayerPrefs.FilePath = prefs;
        foreach (Type type in new[] { typeof(DataManager), typeof(AttendanceManager), typeof(InputAdsId) })
            type.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Engine.Reset();
        SceneBuilder.Build();
        Engine.Run(seconds);
        return prefs;
    }

    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
    }

    /// <summary>Runs typed commands ("click Start Button", "wait 2", "show") and returns the host's output.</summary>
    public static string Do(params string[] lines)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                int space = line.IndexOf(' ');
                Program.Run(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1));
            }
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    public static string Screen()
    {
        return typeof(UIController).GetField("m_curUIScene", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIController.Instance).ToString();
    }

    public static int Rubies
    {
        get { return DataManager.Instance.haveRuby.Value; }
        set { DataManager.Instance.haveRuby.Value = value; }
    }
}

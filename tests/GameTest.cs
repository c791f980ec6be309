using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the example, as `dotnet run --project example` does, and drives it
/// with the example's commands. A test fails if the game's code raised an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter screen = new StringWriter();

    protected GameTest()
    {
        // A new process would start without the store UnityInApp keeps in static fields.
        foreach (var field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(UnityInApp).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.Reset();
        Engine.output = screen;
        Engine.log = TextWriter.Null;
        Game.Boot();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Game.Run(command);
    }

    /// <summary>From the main menu to level selection.</summary>
    protected static void OpenLevelSelection()
    {
        Run("wait 1", "click Play", "wait 1");
    }

    /// <summary>Unlocks the level and opens it from level selection (level 1 plays its intro first).</summary>
    protected static void OpenLevel(int level)
    {
        PlayerPrefs.SetInt(Utility.LEVEL_NUMBER + level, 1);
        OpenLevelSelection();
        Run("click Level" + level, "wait 1");
    }

    /// <summary>Opens the level's first task: the intro sped up by a tap, then the game panel.</summary>
    protected static void StartTask(int level)
    {
        OpenLevel(level);
        if (level == 1) Run("wait 5");
        Run("click Next", "wait 1", "tap 100 100", "wait 4");
    }

    /// <summary>Takes the shown tool at its rest and draws its blade down the beard's columns at these x.</summary>
    protected static void Cut(params int[] columns) { Stroke(640, 140, columns); }

    /// <summary>Takes the shown tool at its rest and moves the pointer down each column's x from the top y
    /// to the bottom y (its blade 100 pixels higher), then lets go and waits for it to go back.</summary>
    protected static void Stroke(int top, int bottom, params int[] columns)
    {
        Run("down 1460 340", "move 1460 " + top);
        foreach (int x in columns) Run("move " + x + " " + top, "move " + x + " " + bottom, "move " + x + " " + top);
        Run("up", "wait 1.5");
    }

    /// <summary>From Task Complete through the task list to the level's next task.</summary>
    protected static void NextTask()
    {
        Run("click Next", "wait 1", "click Next", "wait 1", "tap 100 100", "wait 4");
    }

    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        Assert.True(Engine.exceptions == 0, screen.ToString());
    }
}

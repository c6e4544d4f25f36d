/*
 * The constructor resets the engine, adds a GameController to the singleton holder and redirects
 * Console into a per-instance buffer. Do passes command strings to Host. Find, Shown and Text look
 * objects up by name, and Printed counts the lines the test has caused.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share static state (time, objects, PlayerPrefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine and drives a scene as the example's commands do.</summary>
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        SingletonManager.gameObject.AddComponent(typeof(GameController));
        Console.SetOut(output);
    }

    protected static GameController Game { get { return Singleton<GameController>.Instance; } }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    protected static void SkipTutorials()
    {
        PlayerPrefs.SetInt("tut1", 1);
        PlayerPrefs.SetInt("tut2", 1);
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// GameObject.Find returns only active objects, so being found stands in for being shown.
    /// </summary>
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string label) { return Find<UILabel>(label).text; }
    /// <summary>
    /// The text is escaped so it matches literally; Regex.Matches counts matches that do not
    /// overlap.
    /// </summary>
    protected int Printed(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }
}

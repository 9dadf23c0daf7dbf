/*
 * Base class for the game tests. Each test gets its own temporary PlayerPrefs file, named through
 * an environment variable, and Console output captured into Log. It also gets an engine reset, a
 * fixed random seed and a fresh boot. Helpers wrap host input lines, scene lookups by name,
 * dialogue skipping, turn playing and building events from commands. Test parallelization is
 * turned off for the assembly because the engine, the Console redirect and the environment
 * variable are shared process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, from a reset stand-in and its own PlayerPrefs file.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Keeps the original writer so Dispose can restore it after the redirect to Log.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// A fresh GUID name per test instance, so each test's saved prefs stay separate.
    /// </summary>
    private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        // The variable is set before Restart, so the first boot already sees this test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Console.SetOut(Log);
        Restart();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>
    /// A new start of the program, keeping the PlayerPrefs file.
    /// </summary>
    protected static void Restart()
    {
        Engine.Reset();
        // A fixed seed makes card rolls and clip picks repeat from run to run.
        Random.InitState(7);
        Host.Boot();
    }

    protected static SampleData Data => Scenes.Data;

    protected static EventContext Context => PersistentRoot.Instance.EventContextProvider.Context;

    /// <summary>
    /// Returns null when the key was never saved.
    /// </summary>
    protected static string Prefs(string key) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;

    protected static void Input(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Handle returns false for refused input. The line is passed as the assert message, so
            // a failure names the input.
            Assert.True(Host.Handle(line), line);
        }
    }

    /// <summary>
    /// Returns null when no object of that name exists in the scene.
    /// </summary>
    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<TMP_Text>().text;

    protected static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();

    protected static bool Playing(string clip) =>
        Object.FindObjectsOfType<AudioSource>().SelectMany(s => s.Playing).Any(p => p.clip.name == clip);

    /// <summary>
    /// Clicks through the dialogue shown; returns the lines read.
    /// </summary>
    protected static List<string> SkipDialogue()
    {
        var lines = new List<string>();
        // The cap of 20 clicks stops a dialogue that keeps reopening from looping forever.
        for (int i = 0; i < 20 && GameObject.Find("NextButton") != null; i++)
        {
            lines.Add(Text("Message"));
            Input("click NextButton");
        }

        return lines;
    }

    protected static void NewGame()
    {
        Input("click StartButton");
        SkipDialogue();
    }

    protected static CommandButton Card(string id) =>
        Object.FindObjectsOfType<CommandButton>().FirstOrDefault(c => c.Command != null && c.Command.commandId == id);

    protected static void Play(string id)
    {
        Input("click " + Card(id).name);
        SkipDialogue();
    }

    protected static void PlayTurns(int turns)
    {
        for (int i = 0; i < turns; i++)
        {
            Input("click Command1");
            SkipDialogue();
        }
    }

    protected static T Command<T>(Action<T> init = null) where T : EventCommand, new()
    {
        var command = ScriptableObject.CreateInstance<T>();
        // Runs the optional setup on the new instance before it is returned.
        init?.Invoke(command);
        return command;
    }

    /// <summary>
    /// Runs the commands as one event through the scene's EventRunner, then settles.
    /// </summary>
    protected static void Run(params EventCommand[] commands)
    {
        EventRunner.Instance.Play(Event(commands), Context);
        // Settle lets every timed step finish, so assertions see the event's end state.
        Host.Settle();
    }

    protected static EventData Event(params EventCommand[] commands)
    {
        var data = ScriptableObject.CreateInstance<EventData>();
        data.commands = commands.ToList();
        return data;
    }
}

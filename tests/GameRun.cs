// Runs the game as its start does, on its own PlayerPrefs file, and drives it with the typed
// commands; every line the game prints is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun
{
    public readonly List<string> Lines = new List<string>();
    public Shell Shell { get; private set; }

    public GameRun() : this(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json")) { }

    private GameRun(string prefsFile)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Restart();
    }

    /// <summary>Starts the program afresh: the game's static state is gone, the PlayerPrefs file stays.</summary>
    public GameRun Restart()
    {
        foreach (var type in typeof(Player).Assembly.GetTypes())
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, null);
        Lines.Clear();
        Shell = new Shell(Lines.Add);
        return this;
    }

    public GameRun Do(params string[] commands)
    {
        foreach (var command in commands)
            Shell.Run(command);
        return this;
    }

    /// <summary>What show prints now.</summary>
    public string Screen()
    {
        int from = Lines.Count;
        Shell.Show();
        return string.Join("\n", Lines.Skip(from));
    }

    /// <summary>A new game from the main menu; it ends in the level.</summary>
    public GameRun NewGame(string name = "Alice", int slot = 1, string difficulty = "Normal", string weapon = "Sword")
    {
        return Do("click NewGame", "type NameField " + name, "click Next", "click Slot" + slot, "click " + difficulty, "click " + weapon);
    }

    public T Find<T>(string name) where T : Component
    {
        return Engine.SceneObjects().First(g => g.name == name).GetComponent<T>();
    }

    public bool Printed(string text) { return Lines.Any(l => l.Contains(text)); }
}

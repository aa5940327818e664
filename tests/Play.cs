using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and GManager are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh and plays it through the example host.</summary>
public abstract class Play
{
    protected Play()
    {
        Program.Start();
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Runs host commands and returns what they printed; an error that a script threw fails the test.</summary>
    protected static List<string> Run(params string[] commands)
    {
        var printed = commands.SelectMany(Program.Execute).ToList();
        Assert.DoesNotContain(printed, line => line.StartsWith("error: "));
        return printed;
    }

    protected static GManager G => GManager.instance;

    /// <summary>The game state as the dialogue's own commands would leave it, before a scene.</summary>
    protected static void Given(Action<GManager> set)
    {
        Program.Start();
        Run("scene Logo");
        set(G);
    }

    /// <summary>The first object of the scene with that name, active or not.</summary>
    protected static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);
    protected static string Text(string name) => Object(name).GetComponent<Text>().text;
    protected static string Sprite(string name) => Object(name).GetComponent<Image>().sprite?.name;
    protected static string Animation(string name) => Object(name).GetComponent<Animator>().state;

    /// <summary>A new game in English with the partner at that place (0 Momo, 1 Emi, 2 Sango), in
    /// the room with the opening dialogue over.</summary>
    protected static List<string> NewGameToRoom(int partner)
    {
        var commands = new List<string> { "scene Logo", "scene Title", "key Submit", "send choice2", "send talkEnd", "wait 0.1" };
        commands.AddRange(Enumerable.Repeat("key Right", partner));
        commands.AddRange(new[] { "key Submit", "send talkEnd", "wait 0.5", "send talkEnd" });
        return Run(commands.ToArray());
    }

    /// <summary>Keys pressed one after another.</summary>
    protected static List<string> Keys(string key, int times) => Run(Enumerable.Repeat("key " + key, times).ToArray());
}

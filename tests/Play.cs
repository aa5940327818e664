using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and GManager are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh and plays it through the example host.</summary>
public abstract class Play
{
    protected Play() => Program.Start();

    /// <summary>Runs host commands and returns what they printed.</summary>
    protected static List<string> Run(params string[] commands) => commands.SelectMany(Program.Execute).ToList();

    protected static GManager G => GManager.instance;

    protected static T Component<T>(string objectName) where T : Component =>
        Engine.Objects.Last(o => o.name == objectName).GetComponent<T>();
}

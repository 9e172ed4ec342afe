using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does. Each test gets fresh engine state, its own PlayerPrefs
/// folder, and the log in <see cref="log"/>.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = data;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected void Start(params string[] args)
    {
        Host.Start(args.Concat(new[] { "--data", data }).ToArray());
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Execute(command);
    }

    protected static GameControllerScript Game
    {
        get { return GameObject.Find("GameController").GetComponent<GameControllerScript>(); }
    }

    /// <summary>
    /// The text on an active object; null when it is not shown.
    /// </summary>
    protected static string Shown(string name)
    {
        var shown = GameObject.Find(name);
        return shown == null ? null : shown.GetComponent<Text>() != null ? shown.GetComponent<Text>().text : name;
    }
}

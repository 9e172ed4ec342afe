using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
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

    /// <summary>
    /// Loads the Game scene again, as the game's own reload buttons do.
    /// </summary>
    protected static void Reload()
    {
        SceneManager.LoadScene("Game");
        Run("wait 0");
    }

    /// <summary>
    /// Ends the run at once, with the given game-over offer: 0 to 2 continue, 3 reward video, 4 rate,
    /// 5 gift, 6 new whale, 7 and 8 none.
    /// </summary>
    protected static void CrashWithOffer(int offer)
    {
        var seed = 0;
        do
            UnityEngine.Random.InitState(++seed);
        while (UnityEngine.Random.Range(0, 9) != offer);
        UnityEngine.Random.InitState(seed);
        Game.currentShake = 0f;
        Run("crash");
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

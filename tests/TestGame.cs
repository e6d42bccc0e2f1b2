using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example starts it, for a new player on a data folder of its own. Restart()
/// starts the program again on the same data, as quitting and starting the example does.
/// </summary>
public class TestGame : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "racing-test-" + Guid.NewGuid().ToString("N"));
    public Driver Driver;

    public TestGame()
    {
        Restart();
    }

    public void Restart()
    {
        Host.Reset();
        Application.persistentDataPath = DataPath;
        CarManager.Instance = null;
        PlayerManager.Instance = null;
        SetManager.Instance = null;
        MapManager.Instance = null;
        GameMgr.Instance = null;
        ResManager.Instance = null;
        UnityEngine.Random.InitState(7);
        Driver = new Driver();
        Assert.Null(Host.LastException);
    }

    /// <summary>Runs the command and returns the screen; a script's exception fails the test.</summary>
    public string Do(string command)
    {
        string screen = Driver.Do(command);
        Assert.True(Host.LastException == null, command + ": " + Host.LastException);
        return screen;
    }

    /// <summary>Runs the commands, one a line, and returns the last screen.</summary>
    public string Play(string commands)
    {
        string screen = "";
        foreach (string command in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            screen = Do(command);
        return screen;
    }

    public Player Player => PlayerManager.Instance.player;

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(DataPath))
            Directory.Delete(DataPath, true);
    }
}

using UnityEngine;
using UnityHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>Each test starts a fresh player with an empty data folder of its own, and plays
/// through the start's own commands.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest() { Host.Fresh(Data); }

    public void Dispose() { Directory.Delete(Data, true); }

    /// <summary>Runs the start's commands and returns what was printed meanwhile.</summary>
    protected static string Run(params string[] commands)
    {
        return Capture(() => { foreach (string command in commands) Program.Run(command); });
    }

    protected static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    /// <summary>Loads the game as the start does and clicks through the opening comic.</summary>
    protected static string StartGame()
    {
        Engine.LoadScene("Loading");
        return Run("wait 4", "click ChangeCartoonBtn_Next", "wait 3", "click ChangeCartoonBtn_Next", "wait 1.5");
    }

    /// <summary>Marks the guide sequences done (1) or not (0) and ends the step on show.</summary>
    protected static void Guides(params int[] done)
    {
        GameGlobal.curPlayer.Guides = done;
        GuideCtrl.Instance.CompleteGuide(GuideType.Null);
        GameCtrl.Instance.UnLockMenu();
    }

    protected static void NoGuides() { Guides(1, 1, 1, 1, 1); }

    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected static string Text(string path) { return Find<UILabel>(path).text; }
}

using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine and plays through the start program's commands.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Host.Reset();
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>Runs the commands and gives what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Host.Run(line);
        return output.ToString().Substring(from);
    }

    protected static GameObject Find(string name) { return Host.Find(name, false); }
    protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
    protected static string Pref(string key) { return Host.Pref(key); }
    protected static int Count(string name) { return Engine.Live().Count(g => g.name == name && g.activeInHierarchy); }
    protected static main Game { get { return Camera.main.GetComponent<main>(); } }

    /// <summary>A touch at a point of the GUI, measured from the top of the screen.</summary>
    protected static string Gui(float x, float y) { return "touch " + x + " " + (Screen.height - y); }

    /// <summary>From the menu into a level under way: the countdown is over and the timer runs.</summary>
    protected void StartGame()
    {
        Host.Start();
        Run("tap Play", "wait 8");
    }

    /// <summary>Frames until the game-over board has flown in; gives what was printed meanwhile.</summary>
    protected string UntilGameOver()
    {
        int from = output.GetStringBuilder().Length;
        for (int frames = 0; frames < 60 * 200 && !(Find("overBoard").activeInHierarchy && Find("overBoard").GetComponent<PauseMenuIn>().animationStart == 0); frames++)
            Engine.Frame();
        Assert.True(Find("overBoard").activeInHierarchy);
        return output.ToString().Substring(from);
    }
}

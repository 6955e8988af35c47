using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the program: no saved values, time running, the scripts'
/// statics at their start values, and the example's scenes registered.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the real console back after this test's capture.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        // Reset comes first because it clears the scene list that Scenes.Register then refills.
        StandIn.Reset();
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
        UIManager.isPlayerDieOnce = false;
        UIManager.isStarCollect = false;
        UIManager.RingCrossingCounter = 0;
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose() { Console.SetOut(console); }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // A load only takes effect at the start of the next frame, so one frame runs before the
        // test looks.
        Frame();
    }

    protected static void Frame() { StandIn.Frame(Program.FrameSeconds); }
    protected static void Wait(float seconds) { Program.Wait(seconds); }
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    /// <summary>
    /// First throws when no live object has this name; inactive objects are still found.
    /// </summary>
    protected static GameObject Named(string name) { return StandIn.Objects.First(o => o.name == name); }
    protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }
    protected static AudioSource Music { get { return Named("musicSource").GetComponent<AudioSource>(); } }
    protected static AudioSource Effects { get { return Named("effectSource").GetComponent<AudioSource>(); } }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>How many times the program printed this line.</summary>
    protected int Printed(string line)
    {
        // A trailing carriage return is dropped so Windows line endings still match.
        return output.ToString().Split('\n').Count(l => l.TrimEnd('\r') == line);
    }
}

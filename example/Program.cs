// The start: does the host's part of the engine. It registers the scenes, loads Splash, and runs
// a frame after each typed line: a click, SetActive, a wait, a touch, show or prefs.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame stands for one thirtieth of a second of game time, so one second of waiting takes
    /// 30 frames.
    /// </summary>
    public const float FrameSeconds = 1f / 30;

    public static void Main(string[] args)
    {
        // An optional first argument is passed to StandIn.UsePrefsFile before any scene is built,
        // so the saved values are in place when Splash starts.
        if (args.Length > 0) StandIn.UsePrefsFile(args[0]);
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        // The loaded scene gets one frame before the first command is read, so its scripts have
        // run once when the first line arrives.
        StandIn.Frame(FrameSeconds);
        string line;
        // The loop ends at the end of input, on a line reading quit, or as soon as the game has
        // asked to quit.
        while (!StandIn.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                // A command that throws skips the frame on the next line, so a failed command does
                // not advance game time.
                Run(line.Trim());
                if (!StandIn.quitRequested) StandIn.Frame(FrameSeconds);
            }
            catch (Exception e)
            {
                // Only the message is printed and the loop goes on, so a mistyped command never
                // ends the session.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Runs frames for the given seconds of game time.</summary>
    public static void Wait(float seconds)
    {
        // Subtracting half a frame rounds to the nearest frame count despite float drift: for 1
        // second the loop stops once done passes 0.983, after 30 frames; for 0.04 seconds it runs
        // 1 frame; zero or less runs none. Main then adds its own frame after the command.
        for (float done = 0; done < seconds - FrameSeconds / 2; done += FrameSeconds) StandIn.Frame(FrameSeconds);
    }

    static void Run(string line)
    {
        // The line is split only at its first space, so the rest keeps any spaces it holds for
        // multi-argument methods.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // An empty line runs no command, but Main still runs a frame after it.
        if (line == "") return;
        if (words[0] == "show") Show();
        else if (words[0] == "prefs") Console.WriteLine(string.Join(Environment.NewLine, StandIn.Prefs));
        else if (words[0] == "wait") Wait(float.Parse(rest, CultureInfo.InvariantCulture));
        else if (words[0] == "touch") StandIn.Touch(float.Parse(rest, CultureInfo.InvariantCulture));
        else if (words[0].EndsWith(".SetActive"))
        {
            // The command "Name.SetActive true" names the object before the suffix, and the search
            // covers inactive objects too, which is what makes turning a hidden object back on
            // possible.
            string name = words[0].Substring(0, words[0].Length - ".SetActive".Length);
            GameObject go = StandIn.Objects.FirstOrDefault(o => o.name == name);
            if (go == null) throw new ArgumentException("no object named " + name);
            go.SetActive(bool.Parse(rest));
        }
        else Click(words[0], rest);
    }

    /// <summary>Type.Method [args]: calls the public method of the first active component of that type.</summary>
    static void Click(string command, string rest)
    {
        string[] names = command.Split('.');
        // Only objects active in the hierarchy are searched, in the order StandIn.Objects lists
        // them, and the type is matched by its short name; a command that is not exactly
        // Type.Method leaves target null.
        Component target = names.Length != 2 ? null : StandIn.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0])).FirstOrDefault(c => c != null);
        if (target == null) throw new ArgumentException("no active " + names[0] + " to click");
        foreach (MethodInfo method in target.GetType().GetMethods().Where(m => m.Name == names[1]))
        {
            ParameterInfo[] parameters = method.GetParameters();
            // The rest is cut into as many pieces as the method has parameters, the last piece
            // keeping any further spaces; "LevelSelection.Pick 3" gives one piece, "3", for a
            // one-parameter method.
            string[] args = parameters.Length == 0 ? new string[0] : rest.Split(' ', parameters.Length);
            // Overloads are tried in turn: one whose parameter count does not match the pieces is
            // skipped, and a parameterless method matches only when nothing follows the command.
            if (args.Length != parameters.Length || (args.Length == 0 && rest != "")) continue;
            // DoNotWrapExceptions lets the game's own exception reach Main's error line instead of
            // a TargetInvocationException; each piece is converted to its parameter's type with
            // the invariant culture.
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null,
                args.Select((arg, i) => Convert.ChangeType(arg, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray(), null);
            return;
        }
        throw new ArgumentException("no method " + command + " taking \"" + rest + "\"");
    }

    /// <summary>The active scene's name, then each active object with what a player sees of it.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in StandIn.Objects.Where(o => o.activeInHierarchy))
        {
            string line = go.name;
            // The name is prefixed with each ancestor in turn, giving a path such as
            // LevelPanel/Level1/Star2.
            for (Transform parent = go.transform.parent; parent != null; parent = parent.parent) line = parent.name + "/" + line;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            TweenPosition tween = go.GetComponent<TweenPosition>();
            AudioSource source = go.GetComponent<AudioSource>();
            // Newlines in the text are escaped so that each object stays on one output line.
            if (text != null) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
            if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
            if (button != null) line += button.interactable ? " interactable" : " not-interactable";
            // Objects that carry a TweenPosition also show their local position, so a slide can be
            // followed across frames.
            if (tween != null) line += " at " + go.transform.localPosition;
            if (source != null && source.isPlaying) line += " playing=" + source.clip.name;
            // lastShot keeps the last one-shot clip, so it is shown even after the sound would
            // have ended.
            if (source != null && source.lastShot != null) line += " last=" + source.lastShot.name;
            Console.WriteLine(line);
        }
    }
}

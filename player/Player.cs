/*
 * Drives the game from typed commands on the console. Start resets the engine, sets the next ad
 * result to Finished, applies the script order, registers the prefabs, hands Scene.Build to the
 * engine, loads the scene and runs one frame. Main prints the screen, then echoes each line it
 * reads and passes it to Run. Run turns the line into 20 ms frames that carry touches, a key or a
 * click, or it changes the network or ad setting. Find resolves a slash path to an active object,
 * and Show lists the active objects that hold a Text, Image or Button.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Monetization;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the scene, runs its frames and turns typed commands into a player's input.
/// </summary>
public static class Player
{
    /// <summary>
    /// Each frame advances the engine by 20 ms, and wait splits its time into steps of this size.
    /// </summary>
    const int FrameMs = 20;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        Console.WriteLine(Show());
        string line;
        // The loop ends at end of input, when ReadLine returns null, or on a line that reads quit
        // once trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The command is echoed before its output, so the transcript shows what caused each
            // result.
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>A fresh engine with the game's scene loaded and its first frame run.</summary>
    public static void Start()
    {
        Engine.Reset();
        // Until an ad command changes it, every shown ad reports Finished.
        Monetization.nextResult = ShowResult.Finished;
        Scene.SetScriptOrder();
        Scene.RegisterPrefabs();
        // The builder is set before Load, so loading the scene runs Scene.Build.
        Engine.sceneBuilder = Scene.Build;
        Engine.Load(Scene.Name);
        // One frame with no input runs before Main first prints the screen.
        Frame();
    }

    static void Frame(Touch[] touches = null, KeyCode key = KeyCode.None, PointerEventData click = null) => Engine.Frame(FrameMs, touches, key, click);

    /// <summary>Runs one typed command; what it shows goes to standard output.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Every word after the command becomes a number, or NaN where it doesn't parse, so
        // n.Length counts the words. For example, "tap 10 20" gives n = {10, 20}. The invariant
        // culture means "1.5" always parses with a dot.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // arg is the rest of the line joined by single spaces, and it is used as a path, a key
        // name or a setting word.
        string arg = string.Join(" ", words.Skip(1));
        // An unknown command, or a case whose when clause fails, leaves the switch and prints the
        // usage line below.
        switch (words[0])
        {
            case "show": Console.WriteLine(Show()); return;
            case "click":
                Button button = Find(arg)?.GetComponent<Button>();
                // A button that is missing, disabled (shown as locked) or in an inactive branch is
                // refused, and no frame runs.
                if (button == null || !button.enabled || !button.gameObject.activeInHierarchy) { Console.WriteLine("no button to press at " + arg); return; }
                // As Unity's event system does, an exception in an On Click call is logged and play goes on.
                try { button.onClick.Invoke(); }
                catch (Exception e) { Debug.LogError($"{e.GetType().Name} in {arg}: {e.Message}"); }
                Frame();
                return;
            case "tap" when n.Length == 2:
                var at = new Vector2(n[0], n[1]);
                // A tap is three frames: the finger down, the finger up with a pointer click at
                // the same point, and then a frame with no input.
                Frame(new[] { new Touch(at, TouchPhase.Began) });
                Frame(new[] { new Touch(at, TouchPhase.Ended) }, click: new PointerEventData { position = at });
                Frame();
                return;
            case "drag" when n.Length == 4:
                // Each finger position is interpolated from the start to the end point. For
                // example, "drag 0 0 100 200" at t = 0.5 touches (50, 100).
                Gesture(t => new[] { new Touch(new Vector2(n[0] + (n[2] - n[0]) * t, n[1] + (n[3] - n[1]) * t), TouchPhase.Moved) });
                return;
            case "pinch" when n.Length == 2:
                Gesture(t =>
                {
                    // The two fingers sit at y 960, with x at 540 minus and plus half the
                    // distance. For example, "pinch 100 300" at t = 0.5 gives half = 100, so the
                    // fingers are at x 440 and x 640.
                    float half = (n[0] + (n[1] - n[0]) * t) / 2;
                    return new[] { new Touch(new Vector2(540 - half, 960), TouchPhase.Moved), new Touch(new Vector2(540 + half, 960), TouchPhase.Moved) };
                });
                return;
            // Key names are matched without regard to case.
            case "key" when Enum.TryParse(arg, true, out KeyCode key):
                Frame(key: key);
                return;
            case "wait" when n.Length == 1 && n[0] >= 0:
                // The seconds become whole milliseconds, run as 20 ms frames with a shorter last
                // one. For example, "wait 0.05" gives 50 ms, run as frames of 20, 20 and 10. "wait
                // 0" runs no frame.
                for (long end = (long)Math.Round(n[0] * 1000), done = 0; done < end; done += FrameMs) Engine.Frame((int)Math.Min(FrameMs, end - done));
                return;
            case "net" when arg == "on" || arg == "off":
                Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return;
            // finish, skip and fail map to the ShowResult names, and any other word fails to parse
            // and falls through to the usage line.
            case "ad" when Enum.TryParse(arg == "finish" ? "Finished" : arg == "skip" ? "Skipped" : arg == "fail" ? "Failed" : "", out ShowResult result):
                Monetization.nextResult = result;
                return;
        }
        Console.WriteLine("commands: show, click PATH, tap X Y, drag X1 Y1 X2 Y2, pinch D1 D2, key K, wait SECONDS, net on|off, ad finish|skip|fail, quit");
    }

    /// <summary>Fingers that touch down, move over ten frames (t from 0 to 1) and lift.</summary>
    static void Gesture(Func<float, Touch[]> at)
    {
        // With keeps the positions at(t) gives but replaces their phase.
        Touch[] With(float t, TouchPhase phase) => at(t).Select(touch => new Touch(touch.position, phase)).ToArray();
        Frame(With(0, TouchPhase.Began));
        // Steps 0 through 10 make eleven Moved frames, so a gesture is fourteen frames with the
        // Began, Ended and empty ones.
        for (int step = 0; step <= 10; step++) Frame(at(step / 10f));
        Frame(With(1, TouchPhase.Ended));
        Frame();
    }

    /// <summary>The active object at a path from a root of the scene.</summary>
    public static GameObject Find(string path)
    {
        // The path splits at its first slash only. For example, "A/B/C" gives the root name "A",
        // and Transform.Find resolves "B/C" under it.
        string[] parts = path.Split('/', 2);
        // Active roots with the name are tried in order, and the first whose target is active
        // wins.
        foreach (GameObject root in Engine.roots.Where(r => r.name == parts[0] && r.activeInHierarchy))
        {
            Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
        }
        return null;
    }

    /// <summary>Every active object that holds a Text, an Image or a Button, by path.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        void Walk(Transform t, string path)
        {
            // An inactive object is skipped together with everything under it.
            if (!t.gameObject.activeInHierarchy) return;
            var parts = new List<string>();
            if (t.GetComponent<Button>() is Button b) parts.Add(b.enabled ? "[button]" : "[button, locked]");
            if (t.GetComponent<Image>() is Image i) parts.Add("<" + (i.sprite == null ? "no picture" : i.sprite.name) + ">");
            if (t.GetComponent<Text>() is Text text) parts.Add("\"" + text.text + "\"");
            if (parts.Count > 0) screen.AppendLine(path + " " + string.Join(" ", parts));
            // Each child's path is its parent's path, a slash and its own name, which is the form
            // Find and the click command accept.
            for (int c = 0; c < t.childCount; c++) Walk(t.GetChild(c), path + "/" + t.GetChild(c).name);
        }
        foreach (GameObject root in Engine.roots.ToList()) Walk(root.transform, root.name);
        // TrimEnd drops the newline after the last entry.
        return screen.ToString().TrimEnd();
    }
}

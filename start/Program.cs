// The start: builds what the game's scene would hold, wires it, runs the engine stand-in's loop and reads the
// host's commands (wait, down, up, tap, type, show, quit) from standard input or a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalvoLia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        var options = Options.Parse(args);
        if (options == null)
        {
            Console.Error.WriteLine("usage: start [--test] [--test-state NoTest|Record|RecordUnlimitCoin|GreenColor] [--sdk] [commands-file]");
            return 2;
        }
        Scene.Build(options);
        Engine.Frame();
        TextReader input = options.File != null ? new StreamReader(options.File) : Console.In;
        string line;
        while (!Engine.HasQuit && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (!Host.Run(line.Trim())) break;
        }
        if (!Engine.HasQuit) { Application.Quit(); Engine.Frame(); }
        return 0;
    }
}

public class Options
{
    public bool Test;
    public bool Sdk;
    public GameTestState TestState = GameTestState.NoTest;
    public string File;

    public static Options Parse(string[] args)
    {
        var o = new Options();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--test": o.Test = true; break;
                case "--sdk": o.Sdk = true; break;
                case "--test-state":
                    if (i + 1 >= args.Length || !Enum.TryParse(args[++i], out o.TestState)) return null;
                    break;
                default:
                    if (args[i].StartsWith("-")) return null;
                    o.File = args[i];
                    break;
            }
        }
        return o;
    }
}

/// <summary>The host's commands, one a line.</summary>
public static class Host
{
    public static bool Run(string line)
    {
        var parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s)) { Console.WriteLine("wait takes seconds"); return true; }
                Engine.Run(s);
                return true;
            case "down": Input.SetMouseButton(0, true); Engine.Frame(); return true;
            case "up": Input.SetMouseButton(0, false); Engine.Frame(); return true;
            case "tap":
                var tap = arg.Split(' ');
                int nth = tap.Length == 2 && int.TryParse(tap[1], out var n) && n > 0 ? n : 0;
                if (nth > 0) arg = tap[0];
                Console.WriteLine(Tap(arg, nth) ? "tapped " + arg : "nothing active named " + arg); return true;
            case "type":
                var words = arg.Split(new[] { ' ' }, 2);
                Console.WriteLine(Type(words[0], words.Length > 1 ? words[1] : "") ? "typed into " + words[0] : "no active field named " + words[0]);
                return true;
            case "show": Console.Write(Show()); return true;
            case "quit": Application.Quit(); Engine.Frame(); return false;
            default: Console.WriteLine("commands: wait S | down | up | tap NAME [N] | type NAME TEXT | show | quit"); return true;
        }
    }

    static string PathOf(Transform t)
    {
        var names = new List<string>();
        for (; t != null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    static IEnumerable<GameObject> ActiveUi()
    {
        foreach (var root in Scene.Canvas.GetComponentsInChildren<RectTransform>())
            if (root.gameObject.activeInHierarchy) yield return root.gameObject;
    }

    /// <summary>The Nth active UI object (from 1, in show's order) whose name or path ends with the name; the last when N is 0.</summary>
    static GameObject FindActive(string name, int nth = 0)
    {
        var matches = ActiveUi().Where(go => go.name == name || PathOf(go.transform).EndsWith("/" + name)).ToList();
        return nth == 0 ? matches.LastOrDefault() : matches.ElementAtOrDefault(nth - 1);
    }

    /// <summary>Types the text into the active InputField whose name or path ends with the name, as a player ends an edit.</summary>
    public static bool Type(string name, string text)
    {
        var field = FindActive(name)?.GetComponent<InputField>();
        if (field == null) return false;
        field.text = text;
        try { field.onEndEdit.Invoke(field.text); }
        catch (Exception e) { Debug.LogException(e); }
        Engine.Frame();
        return true;
    }

    /// <summary>Pointer down, up and click, through ExecuteEvents, on the active UI object whose name or path ends with
    /// the name (the Nth such, from 1; the last when N is 0); a Button's click invokes its onClick. Then one frame.</summary>
    public static bool Tap(string name, int nth = 0)
    {
        var target = FindActive(name, nth);
        if (target == null) return false;
        var data = new PointerEventData(null);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
        Engine.Frame();
        return true;
    }

    /// <summary>The screen as text: each active Text, each active Button, then the ball and the camera.</summary>
    public static string Show()
    {
        var sb = new System.Text.StringBuilder();
        foreach (var go in ActiveUi())
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) sb.AppendLine(PathOf(go.transform) + " = " + text.text);
            if (go.GetComponent<Button>() != null) sb.AppendLine("button " + PathOf(go.transform));
        }
        var ball = GameLogicControl.Instance != null ? GameLogicControl.Instance.MBeadBallControllerByJalvoLia : null;
        sb.AppendLine("ball " + (ball != null ? ball.transform.position.ToString() : "none") + " camera " + Scene.Camera.transform.position);
        return sb.ToString();
    }
}

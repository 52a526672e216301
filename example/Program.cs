// The console host (not Unity's code): plays the Unity player's part for the game. It builds the
// main scene and the window placeholders (Scene.cs), runs frames at 1/30 s of simulated time, and
// reads one command a line from standard input:
//   click PATH     a Button's onClick, or flips a Toggle (PATH: shown window's class, then names),
//                  then runs frames for 0.1 s of game time, so what it opened answers the next command
//   wait SECONDS   runs frames for that much game time
//   screen         prints each shown window with its active Texts, Sliders and Toggles
//   quit           ends (so does the end of input)
// One frame runs before the first command and after each other command. --no-market sets
// GlobalConfig.isMarketAPK = false before the scene starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

public static class Program
{
    public const float Frame = 1f / 30f;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        Run(args, Console.In, Console.Out);
        return 0;
    }

    public static void Run(string[] args, TextReader input, TextWriter output)
    {
        if (args.Contains("--no-market"))
        {
            GlobalConfig.isMarketAPK = false;
        }
        Scene.Build();
        EngineLoop.Step(Frame);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            Execute(line, output);
            Frames(line.StartsWith("click ") ? 0.1 : Frame);
        }
        output.Flush();
    }

    public static void Execute(string line, TextWriter output)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "click":
                Click(arg, output);
                break;
            case "wait":
                Frames(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "screen":
                PrintScreen(output);
                break;
            case "":
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        output.Flush();
    }

    // Runs frames for that much game time.
    static void Frames(double seconds)
    {
        int frames = (int)Math.Round(seconds / Frame);
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Step(Frame);
        }
    }

    // The shown windows, layer by layer and in sibling order.
    static IEnumerable<UIWindow> ShownWindows()
    {
        foreach (Transform layer in App.UIManager.transform)
        {
            foreach (Transform child in layer)
            {
                UIWindow window = child.GetComponent<UIWindow>();
                if (window != null && child.gameObject.activeInHierarchy)
                {
                    yield return window;
                }
            }
        }
    }

    static string PathOf(Transform t, Transform root)
    {
        var names = new List<string>();
        for (; t != root; t = t.parent)
        {
            names.Insert(0, t.name);
        }
        names.Insert(0, root.GetComponent<UIWindow>().GetType().Name);
        return string.Join("/", names);
    }

    static void Click(string path, TextWriter output)
    {
        int slash = path.IndexOf('/');
        if (slash > 0)
        {
            string windowName = path.Substring(0, slash);
            foreach (UIWindow window in ShownWindows())
            {
                if (window.GetType().Name != windowName)
                {
                    continue;
                }
                Transform target = window.transform.Find(path.Substring(slash + 1));
                if (target == null || !target.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Button button = target.GetComponent<Button>();
                Toggle toggle = target.GetComponent<Toggle>();
                if (button == null && toggle == null)
                {
                    continue;
                }
                try
                {
                    // As in the player, an error in a handler is logged and the game goes on.
                    if (button != null) button.onClick.Invoke(); else toggle.isOn = !toggle.isOn;
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
                return;
            }
        }
        output.WriteLine("no such active button: " + path);
    }

    static void PrintScreen(TextWriter output)
    {
        foreach (UIWindow window in ShownWindows())
        {
            output.WriteLine("[" + window.GetType().Name + "]");
            foreach (Component c in window.GetComponentsInChildren<Component>())
            {
                if (!c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (c is Text)
                {
                    output.WriteLine(PathOf(c.transform, window.transform) + ": " + ((Text)c).text);
                }
                else if (c is Slider)
                {
                    output.WriteLine(PathOf(c.transform, window.transform) + ": " + ((Slider)c).value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (c is Toggle)
                {
                    output.WriteLine(PathOf(c.transform, window.transform) + ": " + (((Toggle)c).isOn ? "on" : "off"));
                }
            }
        }
    }
}

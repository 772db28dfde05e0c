/*
 * Runs the game without a player by reading typed commands. Main calls Begin, which registers the
 * scenes, subscribes printHit to the minigun event, loads MainMenu and advances the engine one
 * second. Main then passes each input line to Execute. Execute splits a line into a verb and an
 * argument, finds active objects by name through EngineLoop.Objects, fires their button events or
 * sets slider and input values, and usually steps the engine once so scripts react. Run and
 * Captured replay lines and return the console text instead of printing it. A failing command
 * prints an error line rather than ending the session.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start of the program: registers the scenes, loads MainMenu, runs a second of frames, then
/// plays one typed command a line (taps, keys, waits) and prints what the scripts print.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>
    /// A fresh engine on MainMenu, after its first second.
    /// </summary>
    public static void Begin()
    {
        Scenes.Register();
        // Removing the handler before adding it leaves exactly one subscription when Begin runs
        // more than once, so each hit prints a single line.
        MiniGunScript.GunBulletsFired -= printHit;
        MiniGunScript.GunBulletsFired += printHit;
        EngineLoop.Reset();
        SceneManager.LoadScene("MainMenu");
        EngineLoop.Run(1f);
    }

    /// <summary>
    /// Plays the lines and returns what was printed meanwhile.
    /// </summary>
    public static string Run(params string[] lines)
    {
        // Every line runs inside one capture, so the returned text covers all commands in order.
        return Captured(() => { foreach (string line in lines) Execute(line); });
    }

    /// <summary>
    /// Runs the action and returns what it printed instead of printing it.
    /// </summary>
    public static string Captured(Action action)
    {
        // The previous writer is saved so the finally block can restore it even when the action
        // throws, and nested captures each restore their own writer.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// The handler is kept in a static field so that -= and += in Begin receive the same delegate
    /// instance; a fresh lambda would not match for removal.
    /// </summary>
    static MiniGunScript.BulletsFired printHit = enemy => Console.WriteLine("GunBulletsFired " + enemy.name);

    public static void Execute(string line)
    {
        // Splits at most once, into the verb and the rest: "slide Music 0.25" gives "slide" and
        // "Music 0.25". A blank or all-space line yields no words and is ignored.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                // click, press and release differ only in which UnityEvent is invoked. The fire
                // buttons listen on onPointerDown and onPointerUp, so holding fire needs press and
                // later release.
                case "click": Tap(arg, b => b.onClick); break;
                case "press": Tap(arg, b => b.onPointerDown); break;
                case "release": Tap(arg, b => b.onPointerUp); break;
                case "slide":
                    {
                        // Name takes the text before the last space and Value the last word, so
                        // "Music 0.25" targets the object named Music with 0.25. Active finds only
                        // Slider components, so a Button that is also named Music is not picked.
                        Slider slider = Active<Slider>(Name(arg)).FirstOrDefault();
                        if (slider == null) { Console.WriteLine("No active slider: " + arg); return; }
                        slider.value = Number(Value(arg));
                        EngineLoop.Step();
                        break;
                    }
                // "axis Horizontal -1" sets the Horizontal axis to -1. The value stays until
                // another axis command changes it.
                case "axis": Input.SetAxis(Name(arg), Number(Value(arg))); break;
                // Only an argument of exactly "1" holds mouse button 0; any other text releases
                // it.
                case "mouse": Input.SetMouseButton(0, arg == "1"); break;
                // The argument is seconds of engine time, as in "wait 2.5".
                case "wait": EngineLoop.Run(Number(arg)); break;
                // The scene loads and gets one step, so its objects exist before the next command.
                case "scene": SceneManager.LoadScene(arg); EngineLoop.Step(); break;
                case "show": Show(); break;
                case "find": Find(arg); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            Console.WriteLine("Error: " + line + ": " + e.Message);
        }
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads the same on every machine locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
    /// <summary>
    /// With no space, LastIndexOf returns -1 and Math.Max turns it into 0, so the name is empty and
    /// Value returns the whole argument.
    /// </summary>
    static string Name(string arg) { return arg.Substring(0, Math.Max(0, arg.LastIndexOf(' '))); }
    static string Value(string arg) { return arg.Substring(arg.LastIndexOf(' ') + 1); }

    static System.Collections.Generic.IEnumerable<T> Active<T>(string name) where T : Component
    {
        // Several objects can share a name, such as Restart on the GameOver and TimeUp panels.
        // Only those active in the hierarchy and carrying a T component are returned.
        return EngineLoop.Objects.Where(o => o.name == name && o.activeInHierarchy)
                                 .Select(o => o.GetComponent<T>()).Where(c => c != null);
    }

    static void Tap(string name, Func<Button, UnityEngine.Events.UnityEvent> pick)
    {
        // Of the matching active buttons, the first interactable one is used.
        Button button = Active<Button>(name).FirstOrDefault(b => b.interactable);
        if (button == null) { Console.WriteLine("No active button: " + name); return; }
        pick(button).Invoke();
        EngineLoop.Step();
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // Only a root-level Canvas counts; the search ignores a nested object named Canvas.
        GameObject canvas = EngineLoop.Objects.FirstOrDefault(o => o.name == "Canvas" && o.transform.parent == null);
        if (canvas == null) return;
        // Panels are the direct children of Canvas that are active themselves.
        var panels = Enumerable.Range(0, canvas.transform.childCount).Select(i => canvas.transform.GetChild(i).gameObject).Where(g => g.activeSelf);
        Console.WriteLine("panels " + string.Join(", ", panels.Select(g => g.name)));
        // Only active Text and Slider components are printed, each on an indented line.
        foreach (Component c in canvas.GetComponent<Transform>().GetComponentsInChildren<Component>())
        {
            if (!c.gameObject.activeInHierarchy) continue;
            if (c is Text t) Console.WriteLine("  " + t.name + " = \"" + t.text + "\"");
            if (c is Slider s) Console.WriteLine("  " + s.name + " = " + s.value.ToString(CultureInfo.InvariantCulture));
        }
    }

    static void Find(string name)
    {
        var found = EngineLoop.Objects.Where(o => o.name == name).ToList();
        // When nothing matches, only the notice is printed, because the loop has nothing to visit.
        if (found.Count == 0) Console.WriteLine("Nothing named " + name);
        foreach (GameObject o in found)
        {
            string path = o.name;
            // Walks up the parents to build the path, so Canvas/Menu/Play is printed for the Play
            // button.
            for (Transform p = o.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            Console.WriteLine(path + (o.activeInHierarchy ? " active" : " inactive") + " position " + o.transform.position + " scale " + o.transform.localScale);
        }
    }
}

/*
 * Shared base for the play tests: its constructor resets the static selection and plugin state and
 * then starts the program, and its helpers find scene objects by name, let frames run, and build
 * typed command lines for steering, driving and firing. Tests are kept from running in parallel
 * because they share the one engine loop, PlayerPrefs and these static fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh on MainMenu (engine, PlayerPrefs and the scripts' static
/// state reset) and plays typed commands through example/'s runner.
/// </summary>
public abstract class Play
{
    protected readonly string started;

    protected Play()
    {
        // Static fields keep their values between tests in one process, so each is cleared before
        // the program starts again.
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRemoveAds = PluginsInitialization.isRewarded = false;
        LevelSelection.levelSelected = 0;
        VehicleSelection.selectedVehicle = 0;
        PA_DroneSelector.droneIndex = PA_DroneSelector.materialIndex = 0;
        started = Program.Captured(Program.Begin);
    }

    protected static string Do(params string[] lines) { return Program.Run(lines); }

    protected static GameObject Obj(string name) { return EngineLoop.Objects.First(o => o.name == name); }
    protected static IEnumerable<GameObject> All(string name) { return EngineLoop.Objects.Where(o => o.name == name); }
    protected static bool Shown(string name) { return All(name).Any(o => o.activeInHierarchy); }
    protected static T Get<T>(string name) where T : Component
    {
        // Sorting by the bool puts active objects first, so an active object's component is picked
        // over an inactive one of the same name; First throws if no such object has the component.
        return All(name).OrderByDescending(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);
    }
    protected static Transform Child(GameObject parent, string name)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild).First(c => c.name == name);
    }
    /// <summary>Whether the Canvas child of that name is up.</summary>
    protected static bool Panel(string name)
    {
        // This uses activeSelf, so a panel counts as up even while the Canvas itself is inactive.
        return All(name).Any(o => o.activeSelf && o.transform.parent != null && o.transform.parent.name == "Canvas");
    }
    /// <summary>Lets frames run until the condition holds, at most the given seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 10)
    {
        // The condition is checked before each step, so one already true runs no frames; the
        // default 10 seconds allows at most 600 steps.
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++) EngineLoop.Step();
    }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static Game Game { get { return UnityEngine.Object.FindObjectOfType<Game>(); } }
    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>From the menu into the level, past its objective and start delay.</summary>
    protected static string StartLevel(int level, bool ok = true)
    {
        // Math.Max keeps a higher saved level, so StartLevel(3) with 5 saved leaves 5.
        PlayerPrefs.SetInt("Level", Math.Max(level, PlayerPrefs.GetInt("Level")));
        string printed = Do("click Play", "click Level" + level, "click Select", "wait 0.1");
        // With ok false the objective panel is left up and only the text printed up to it is
        // returned.
        return ok ? printed + Do("click Ok", "wait 1") : printed;
    }

    static string N(float f) { return f.ToString(CultureInfo.InvariantCulture); }
    /// <summary>
    /// Invariant culture writes waits as 0.9 and never as 0,9; Turn(-90) holds the axis at -1 for
    /// 0.9 seconds, and Drive(20) holds it at 1 for 4 seconds.
    /// </summary>
    protected static string[] Turn(float degrees) { return new[] { "axis Horizontal " + Math.Sign(degrees), "wait " + N(Math.Abs(degrees) / 100), "axis Horizontal 0" }; }
    protected static string[] Drive(float units) { return new[] { "axis Vertical " + Math.Sign(units), "wait " + N(Math.Abs(units) / 5), "axis Vertical 0" }; }
    protected static string[] Fire(float seconds) { return new[] { "press Fire", "wait " + N(seconds), "release Fire" }; }

    /// <summary>Through the first checkpoint, then shoots both enemies from outside their range.</summary>
    protected static string Win()
    {
        var lines = new List<string>();
        // The turns come in opposite pairs, so the heading is the same before each burst of fire.
        lines.AddRange(Drive(20)); lines.AddRange(Turn(-90)); lines.AddRange(Drive(3)); lines.AddRange(Turn(90));
        lines.AddRange(Fire(3));
        lines.AddRange(Turn(90)); lines.AddRange(Drive(6)); lines.AddRange(Turn(-90));
        lines.AddRange(Fire(1.8f));
        lines.Add("wait 2");
        return Do(lines.ToArray());
    }
}

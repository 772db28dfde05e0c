// Stand-in for the Unity engine's services: Time, Debug, PlayerPrefs, Input, Application, Camera,
// audio, rendering and Animator. Plain: nothing is drawn or heard; the state is kept for reading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Always timeScale/60, a fixed frame of 1/60 s; Unity's deltaTime is the measured length
        /// of the last frame, also scaled.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
        /// (host) Scaled seconds since the engine was reset.
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values last for the process; Unity writes them to storage and
        /// keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        /// (host)
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        /// (host) Holds an axis at a value until changed.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// (host)
        public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        internal static void Clear() { axes.Clear(); buttons.Clear(); }
    }

    public static class Application
    {
        /// (host) Whether Quit was asked.
        public static bool quitRequested;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// The process keeps running after Quit here; Unity closes the player, and does nothing in
        /// the Editor.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject go in new List<GameObject>(EngineLoop.objects))
                if (go.activeInHierarchy) EngineLoop.Send(go, "OnApplicationQuit");
            quitRequested = true;
            Console.WriteLine("Quit");
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// (host) The clip of the last PlayOneShot.
        public AudioClip lastOneShot;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static float ambientIntensity;
        public static bool fog;
        public static Color fogColor;
    }

    public static class DynamicGI
    {
        /// Nothing to recompute: there is no renderer.
        public static void UpdateEnvironment() { }
    }

    /// Plays no clips; the host sends a clip's animation events with SendMessage.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }
}

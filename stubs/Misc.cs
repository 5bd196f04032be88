// Stand-in of the Unity engine (no registry serves it): time, pads, logging, resources, rendering,
// animation and sound, each doing the plain part that the game relies on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    // Fed by the host: Host.Press and Host.SetAxis.
    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKeyDown(string name) => down.Contains(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // Lines are drawn only in the editor's scene view, which the stand-in has not.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // One asset per file in the Resources folder beside the build, named after the file.
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class AudioClip : Object
    {
    }

    // Sound is not played here; each play is written to the log.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Debug.Log("[sound] " + gameObject.name + " plays " + clip?.name);
    }
}

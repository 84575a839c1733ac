// Stand-in for the Unity engine's runtime services: Time, Input, Animator, audio, LineRenderer,
// Debug, Application, Screen, QualitySettings, PlayerPrefs and the inspector attributes. With no
// device, window, speaker or OS here, what the scripts ask of them is recorded for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { J, O, P, Q }

    /// <summary>The host sets the axes and the keys pressed this frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis the host has not set reads 0 in this stub, whereas Unity throws
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Every trigger set, in order.</summary>
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public Material material { get; } = new Material();

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (LineRenderer)base.CopyFor(owner);
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public static class Debug
    {
        /// <summary>Every message logged, in order.</summary>
        public static readonly List<string> logged = new List<string>();
        public static void Log(object message) => logged.Add(message?.ToString());
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string identifier = "com.example.game";
        public static string openedURL;
        public static bool quitAsked;

        public static void OpenURL(string url) => openedURL = url;
        public static void Quit() => quitAsked = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>Three levels, 0 to 2, as the project's settings hold them.</summary>
    public static class QualitySettings
    {
        public static readonly string[] names = { "Low", "Medium", "High" };
        static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            if (index >= 0 && index < names.Length) level = index;
        }
    }

    /// <summary>Kept for the run, as there is no device storage here.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped in this stub, while Unity's RangeAttribute keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

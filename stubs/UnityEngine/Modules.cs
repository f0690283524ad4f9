// A plain stand-in for the Unity engine: camera, light, sound, animation, IMGUI, input and the
// application services, with no rendering; what a player would see or hear is written as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        Texture _cookie;

        public Texture cookie
        {
            get => _cookie;
            set
            {
                if (value != _cookie)
                    Engine.Log(gameObject.name + " cookie " + value?.name);
                _cookie = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound of " + gameObject.name);
        }
    }

    public class Animation : Behaviour
    {
        string clip;

        public void Play(string animation)
        {
            clip = animation;
            Engine.Log(gameObject.name + " plays " + animation);
        }

        public void Stop()
        {
            clip = null;
            Engine.Log(gameObject.name + " stops");
        }

        public bool IsPlaying(string animation) => clip == animation;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Texture : Object
    {
    }

    /// <summary>A blank image.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class GUIStyle
    {
        public static readonly GUIStyle none = new GUIStyle();
    }

    /// <summary>Draws nothing; a button is pressed when this frame's click falls in its rect.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, Texture image, GUIStyle style) =>
            Engine.click is Vector2 p && position.Contains(p);

        public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Button(position, image, style);
    }

    public static class Input
    {
        /// <summary>Set by the host, in pixels from the bottom-left.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The host loads it at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }
    }

    public class UnityException : Exception
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

// Stand-in for the Unity engine's value types, static utilities, assets, audio, animation, text
// generation, attributes and yield instructions: only the members the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Time
    {
        /// <summary>The frame clock: every frame lasts one thirtieth of a second.</summary>
        public static float deltaTime { get { return 1f / Engine.FrameRate; } }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 in this stub, unlike Unity, which reports the real
        /// screen or window.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public struct Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>From the setting PERSISTENT_DATA_PATH, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".trivia-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This only prints the address. Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

        public static void Quit()
        {
            Console.WriteLine("application quit");
            // This only raises Engine's flag and returns. Unity's Quit ends the player, and the
            // editor ignores it.
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public static class Resources
    {
        /// <summary>There is no art: every path gives a blank sprite named by the path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any path gives a new asset of the asked type, so Load never returns null here. Unity
            // returns null when no asset is at the path.
            var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        internal Texture2D() { }
    }

    public class TextAsset : Object
    {
        readonly string content = "";
        public TextAsset() { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false once the clip ends.
        /// PlayOneShot plays nothing in this stub.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour
    {
        string played;
        public bool Play(string animation) { played = animation; return true; }
        public bool IsPlaying(string name) { return played == name; }
        /// <summary>
        /// GetClip always returns null here, even after AddClip, which keeps nothing. Unity returns
        /// the clip added under that name.
        /// </summary>
        public AnimationClip GetClip(string name) { return null; }
        public void AddClip(AnimationClip clip, string newName) { }
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public struct TextGenerationSettings { }

    /// <summary>Breaks text into lines at '\n' only (there is no font to measure).</summary>
    public class TextGenerator
    {
        readonly List<UILineInfo> lineList = new List<UILineInfo>();
        public IList<UILineInfo> lines { get { return lineList; } }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            lineList.Clear();
            lineList.Add(new UILineInfo { startCharIdx = 0 });
            for (int i = 0; i < (str ?? "").Length; i++)
                if (str[i] == '\n') lineList.Add(new UILineInfo { startCharIdx = i + 1 });
            return true;
        }
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, as Unity's build list allows.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.HasScene(sceneName)) Engine.RequestScene(sceneName);
            else Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}

namespace UnityEngine.Networking { internal static class NamespaceAnchor { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceAnchor { } }
namespace UnityEngine.Rendering { internal static class NamespaceAnchor { } }

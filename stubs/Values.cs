// Stand-in for the Unity engine's value types, input, screen, prefs and application.
// The example program sets the input, the screen size and the platform.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)System.Math.Floor(f);
        public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static readonly bool[] mouseButtons = new bool[2];
        public static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;

        /// <summary>
        /// Only buttons 0 and 1 exist here, so GetMouseButton(2) throws, whereas Unity accepts the
        /// middle button.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseButtons[button];
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    // keeps its ints in a small text file, one key=value a line, so that they last between runs
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, int>();
            }

            return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, WebGLPlayer }

    public static class Application
    {
        public static bool isMobilePlatform { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static event System.Action quitting;

        /// <summary>
        /// Quit here only raises quitting and the program keeps running; in a built Unity player it
        /// closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        // no browser here: the address is printed
        public static void OpenURL(string url) => System.Console.WriteLine("open " + url);
    }
}

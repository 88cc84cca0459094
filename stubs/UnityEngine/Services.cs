// Stand-in for the Unity engine, written for the scripts in src/: the static services they call.
using System;
using System.IO;

namespace UnityEngine {
    public static class Input {
        internal static KeyCode[] down = new KeyCode[0];

        /// <summary>True in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) {
            return Array.IndexOf(down, key) >= 0;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Random {
        static readonly System.Random rng = new System.Random();

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) {
            return rng.Next(min, max);
        }
    }

    public static class Screen {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application {
        /// <summary>The scene of that name replaces this one when the frame is over.</summary>
        public static void LoadLevel(string name) {
            Engine.pending = name;
        }

        public static void Quit() {
            Engine.HasQuit = true;
        }
    }

    public static class Resources {
        /// <summary>The asset Resources/path.png beside the program, named after its file; null where there is none.</summary>
        public static T Load<T>(string path) where T : Object, new() {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new T { name = Path.GetFileNameWithoutExtension(file) } : null;
        }
    }

    /// <summary>What a frame's OnGUI calls draw: the host reads their text from Engine.Drawn.</summary>
    public static class GUI {
        public static void Box(Rect position, string text, GUIStyle style) {
            Engine.drawn.Add(text);
        }

        public static void Label(Rect position, string text, GUIStyle style) {
            Engine.drawn.Add(text);
        }

        public static void DrawTexture(Rect position, Texture2D image) {
        }
    }
}

// Plain stand-in for the Unity engine: input, saved settings, application, screen, device and scene loading.
// The host sets the input and registers the scenes' loaders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

    public enum KeyCode {
        Help, Space, Alpha1, Alpha2, Alpha3, Alpha4, E, F, G, Q,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2, Mouse3,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton11, JoystickButton12, JoystickButton13,
        JoystickButton14, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public static class Input {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();   // Axis values set by the host
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();                 // Keys pressed by the host in this frame
        public static string[] JoystickNames = new string[0];                                      // Joysticks the host has

        public static float GetAxis(string axisName) {
            // An axis the host never set gives 0 in this stub, while Unity throws for an axis that
            // is not set up.
            return Axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key) {
            return KeysDown.Contains(key);
        }

        public static string[] GetJoystickNames() {
            return JoystickNames;
        }
    }

    // Saved values, kept in a small file of key=value lines
    public static class PlayerPrefs {
        public static string FilePath = "PlayerPrefs.txt";

        public static float GetFloat(string key, float defaultValue) {
            return Load().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value) {
            var values = Load();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            var lines = new List<string>();
            foreach(var pair in values) {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        private static Dictionary<string, string> Load() {
            var values = new Dictionary<string, string>();
            foreach(var line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0]) {
                var parts = line.Split('=', 2);
                values[parts[0]] = parts[1];
            }
            return values;
        }
    }

    public static class Application {
        public static event Action quitting;                        // Tells the host to stop

        // No browser is started: the address is printed
        public static void OpenURL(string url) {
            Console.WriteLine("Open URL " + url);
        }

        public static void Quit() {
            Console.WriteLine("Quit");
            quitting?.Invoke();
        }

        // There is no renderer: the file name is printed
        public static void CaptureScreenshot(string filename) {
            Console.WriteLine("Screenshot " + filename);
        }
    }

    public static class Screen {
        public static int width = 1920, height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo {
        public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        public static readonly Dictionary<string, Action> Loaders = new Dictionary<string, Action>();  // Scene builders registered by the host

        // Destroys the current scene's objects and builds the named scene
        public static void LoadScene(string sceneName) {
            // The scene is built at once, inside this call; Unity loads it in the next frame.
            Engine.Objects.Clear();
            Loaders[sceneName]();
        }
    }
}

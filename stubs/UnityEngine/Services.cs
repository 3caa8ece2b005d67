// Stand-in for the Unity engine (not Unity itself): time, input, saved preferences, the screen and
// the platform services. What a phone would do (open a page, vibrate, quit) is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { None, A, D, G, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> last = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only "Jump" on Space counts here, and any other name gives false; Unity reads buttons
        /// from its input settings and throws for a name not set up there.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);

        // Key changes hold for the one frame that sees them.
        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(held.Except(last));
            up = new HashSet<KeyCode>(last.Except(held));
            last = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            held.Clear();
            NextFrame();
            touches = new Touch[0];
            acceleration = mousePosition = Vector3.zero;
        }
    }

    // Kept in a file in the working directory, so a later start remembers them.
    public static class PlayerPrefs
    {
        internal const string FileName = "PlayerPrefs.txt";
        static SortedDictionary<string, int> values;

        internal static SortedDictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new SortedDictionary<string, int>(StringComparer.Ordinal);
                if (File.Exists(FileName))
                    foreach (string[] pair in File.ReadAllLines(FileName).Select(l => l.Split('=')))
                        values[pair[0]] = int.Parse(pair[1]);
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes every entry to the file on each call; Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Reload() => values = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("" + message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen flag is ignored here; Unity applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android in this stub, whereas Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevelAsync(string levelName) => Engine.pendingLoad = Engine.Scenes.FindIndex(s => s.Key == levelName);
        public static void OpenURL(string url) => Engine.Print("open URL " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            // This only sets a flag, whereas Unity closes the player.
            Engine.quit = true;
        }

        // A blank PNG of the screen's size.
        public static void CaptureScreenshot(string filename)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal))
                for (int row = 0; row < Screen.height; row++) z.Write(new byte[Screen.width * 3 + 1]);
            byte[] header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
            header[8] = 8;
            header[9] = 2;
            using (var file = File.Create(filename))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(file, "IHDR", header);
                Chunk(file, "IDAT", pixels.ToArray());
                Chunk(file, "IEND", new byte[0]);
            }
            Engine.Print("screenshot saved " + filename);
        }

        static void Chunk(Stream file, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            byte[] number = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            file.Write(number);
            file.Write(body);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            file.Write(number);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("vibrate");
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    // There is no sign-in service here: nobody is ever signed in.
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public class LocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Engine.Print("sign-in: no service here, not signed in");
                callback(false);
            }
        }
    }
}

// Stand-in for Unity's services: Time, Input, Application, PlayerPrefs, JsonUtility, Debug,
// Resources, Social and the coroutine waits, only what the game and the example call. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        internal int sceneBuildIndex;

        public bool allowSceneActivation { get; set; }
    }

    public static class Time
    {
        /// <summary>Every frame is one fixed step.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>Mouse button 0 and keys, set by the example for one frame.</summary>
    public static class Input
    {
        static bool buttonDown;
        static bool buttonUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void PressMouseButton() { buttonDown = true; }
        public static void ReleaseMouseButton() { buttonUp = true; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void Clear()
        {
            buttonDown = buttonUp = false;
            keysDown.Clear();
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data") : path;
            }
        }

        /// <summary>Set by Quit: the example ends.</summary>
        public static bool hasQuit { get; private set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    /// <summary>Kept as JSON in a file in persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Hands on to System.Text.Json, storing public fields only, as Unity does.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        foreach (var property in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
                        {
                            info.Properties.Remove(property);
                        }
                    }
                }
            }
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// What the example registered at a path; art that nobody registered is a blank placeholder
    /// named by its path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out var asset))
            {
                asset = typeof(T) == typeof(Material) ? new Material() : (Object)new Sprite();
                asset.name = path;
                assets[path] = asset;
            }
            return asset as T;
        }

        /// <summary>A registered GameObject is a prefab: it leaves the frame until instantiated.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            var prefab = asset as GameObject;
            if (prefab != null)
            {
                Engine.objects.Remove(prefab);
            }
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}

// Part of the Unity engine stand-in: stands in for the player platform services - Debug, Time, Application,
// PlayerPrefs, Resources - and the Android Java bridge (not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The log: one line on standard output per call, with its level.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception", exception == null ? null : exception.GetType().Name + ": " + exception.Message);
        }

        private static void Write(string level, object message)
        {
            Console.Out.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Time
    {
        /// <summary>Seconds since the start: the sum of the frames' deltaTime.</summary>
        public static float time
        {
            get { return (float)EngineHost.clock; }
        }

        /// <summary>Seconds of the current frame (EngineHost.deltaTime).</summary>
        public static float deltaTime { get; internal set; } = EngineHost.DefaultDeltaTime;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans,
        Arabic,
        Basque,
        Belarusian,
        Bulgarian,
        Catalan,
        Chinese,
        Czech,
        Danish,
        Dutch,
        English,
        Estonian,
        Faroese,
        Finnish,
        French,
        German,
        Greek,
        Hebrew,
        Hungarian,
        Icelandic,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Lithuanian,
        Norwegian,
        Polish,
        Portuguese,
        Romanian,
        Russian,
        SerboCroatian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    /// <summary>
    /// A Linux player running in the current directory.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whatever the machine, while Unity reports the
            // platform the player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            // Always false here; Unity returns true when running inside the editor.
            get { return false; }
        }

        public static string persistentDataPath
        {
            // The working directory, whereas Unity gives a per-user data folder named after the
            // company and product, which does not change with the working directory.
            get { return Directory.GetCurrentDirectory(); }
        }

        /// <summary>The language of the machine's UI culture; Unknown for the invariant culture or no match.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return LanguageOf(CultureInfo.CurrentUICulture); }
        }

        /// <summary>Asks the host to stop after the current frame.</summary>
        public static void Quit()
        {
            EngineHost.quitRequested = true;
        }

        internal static SystemLanguage LanguageOf(CultureInfo culture)
        {
            if (culture == null)
            {
                return SystemLanguage.Unknown;
            }
            string specificName = culture.Name.ToLowerInvariant();
            CultureInfo neutral = culture;
            while (!neutral.IsNeutralCulture && !neutral.Equals(CultureInfo.InvariantCulture))
            {
                neutral = neutral.Parent;
            }
            if (neutral.Equals(CultureInfo.InvariantCulture) || neutral.Name.Length == 0)
            {
                return SystemLanguage.Unknown;
            }
            if (neutral.Name.StartsWith("zh", StringComparison.OrdinalIgnoreCase))
            {
                string[] traditional = { "hant", "cht", "-tw", "-hk", "-mo" };
                return traditional.Any(x => specificName.Contains(x) || neutral.Name.ToLowerInvariant().Contains(x))
                    ? SystemLanguage.ChineseTraditional
                    : SystemLanguage.ChineseSimplified;
            }
            string english = neutral.EnglishName;
            string firstWord = english.Split(' ', '(')[0];
            foreach (string candidate in new[] { english, firstWord })
            {
                foreach (SystemLanguage language in Enum.GetValues(typeof(SystemLanguage)))
                {
                    if (language != SystemLanguage.Unknown && language.ToString() == candidate)
                    {
                        return language;
                    }
                }
            }
            return SystemLanguage.Unknown;
        }
    }

    /// <summary>
    /// Saved settings: kept in memory, read lazily from PlayerPrefs.txt in the working directory and
    /// written there on Save (and at quit). One line per key: type letter, Base64 key, Base64 value.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private const char StringType = 'S';
        /// <summary>
        /// Only string and integer entries exist; the stub has no float values, which Unity's
        /// PlayerPrefs also stores.
        /// </summary>
        private const char IntType = 'I';

        private static readonly Dictionary<string, KeyValuePair<char, string>> entries =
            new Dictionary<string, KeyValuePair<char, string>>();
        private static bool loaded;

        public static bool HasKey(string key)
        {
            Load();
            return entries.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            KeyValuePair<char, string> entry;
            Load();
            return entries.TryGetValue(key, out entry) && entry.Key == StringType ? entry.Value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            entries[key] = new KeyValuePair<char, string>(StringType, value ?? string.Empty);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            KeyValuePair<char, string> entry;
            Load();
            return entries.TryGetValue(key, out entry) && entry.Key == IntType
                ? int.Parse(entry.Value, CultureInfo.InvariantCulture)
                : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            entries[key] = new KeyValuePair<char, string>(IntType, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteKey(string key)
        {
            Load();
            entries.Remove(key);
        }

        public static void DeleteAll()
        {
            loaded = true;
            entries.Clear();
        }

        public static void Save()
        {
            Load();
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> entry in entries.OrderBy(x => x.Key, StringComparer.Ordinal))
            {
                text.Append(entry.Value.Key).Append(' ').Append(Encode(entry.Key)).Append(' ')
                    .Append(Encode(entry.Value.Value)).Append('\n');
            }
            // The file goes into the working directory; Unity keeps player preferences in a
            // per-user, per-product location (the registry on Windows, a preferences file
            // elsewhere).
            File.WriteAllText(FilePath, text.ToString());
        }

        /// <summary>Drops what is in memory; the next use reads the file again.</summary>
        internal static void Forget()
        {
            entries.Clear();
            loaded = false;
        }

        private static string FilePath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), FileName); }
        }

        private static void Load()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3 || parts[0].Length != 1 || (parts[0][0] != StringType && parts[0][0] != IntType))
                {
                    continue;
                }
                try
                {
                    entries[Decode(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Decode(parts[2]));
                }
                catch (FormatException)
                {
                }
            }
        }

        private static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private static string Decode(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }

    /// <summary>
    /// Text assets read from the Resources folder next to the program. A path names a file without its
    /// last extension.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, TextAsset> cache = new Dictionary<string, TextAsset>();

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(Root, (path ?? string.Empty).Replace('\\', '/'));
            string folder = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (string.IsNullOrEmpty(stem) || !Directory.Exists(folder))
            {
                return null;
            }
            string file = Directory.GetFiles(folder)
                .Where(x => Path.GetFileNameWithoutExtension(x) == stem && !IsMeta(x))
                .OrderBy(x => x, StringComparer.Ordinal)
                .FirstOrDefault();
            return file == null ? null : Read(file) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, (path ?? string.Empty).Replace('\\', '/').TrimEnd('/'));
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Where(x => !IsMeta(x))
                .OrderBy(x => x, StringComparer.Ordinal)
                .Select(x => Read(x) as T)
                .Where(x => x != null)
                .ToArray();
        }

        /// <summary>Forgets the loaded asset; a later Load reads the file again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
                return;
            }
            foreach (string key in cache.Where(x => ReferenceEquals(x.Value, assetToUnload)).Select(x => x.Key).ToArray())
            {
                cache.Remove(key);
            }
        }

        internal static void Forget()
        {
            cache.Clear();
        }

        private static string Root
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
        }

        private static bool IsMeta(string file)
        {
            return file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase);
        }

        private static TextAsset Read(string file)
        {
            TextAsset asset;
            if (!cache.TryGetValue(file, out asset))
            {
                // Every file becomes a TextAsset holding its bytes, so a Load for any other asset
                // type, such as a texture or a prefab, gives null here, unlike Unity, which loads
                // assets of those types.
                asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                cache.Add(file, asset);
            }
            return asset;
        }
    }

    /// <summary>
    /// The Java bridge of Android players; there is no Java VM here.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject: no Java VM in this player (" + className + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject.Call: no Java VM in this player");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException("AndroidJavaObject.CallStatic: no Java VM in this player");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

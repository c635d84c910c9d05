// Stands in for Unity's engine: time, input, the application, the log, saved data and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// A fixed step of 1/60 s.
        /// </summary>
        public static float deltaTime
        {
            get { return 1f / 60; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool m_isDown;
        internal static bool m_isUp;
        internal static KeyCode m_Key;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && m_isDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && m_isUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == m_Key;
        }
    }

    public enum SystemLanguage
    {
        Belarusian,
        Chinese,
        Czech,
        Dutch,
        English,
        French,
        German,
        Greek,
        Italian,
        Polish,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian,
        Unknown
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public static class Application
    {
        private static Dictionary<string, SystemLanguage> md_Language = new Dictionary<string, SystemLanguage>
        {
            { "be", SystemLanguage.Belarusian }, { "zh", SystemLanguage.Chinese }, { "cs", SystemLanguage.Czech },
            { "nl", SystemLanguage.Dutch }, { "en", SystemLanguage.English }, { "fr", SystemLanguage.French },
            { "de", SystemLanguage.German }, { "el", SystemLanguage.Greek }, { "it", SystemLanguage.Italian },
            { "pl", SystemLanguage.Polish }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian },
            { "es", SystemLanguage.Spanish }, { "uk", SystemLanguage.Ukrainian }
        };

        /// <summary>
        /// The language of LANG: ru_RU.UTF-8 gives Russian.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string _lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
                return md_Language.ContainsKey(_lang) ? md_Language[_lang] : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(int index)
        {
            Engine.m_LevelToLoad = index;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // This stub only logs and sets the flag that ends the host's loop, unlike Unity, which
            // closes the player.
            Engine.m_isQuit = true;
        }

        public static void OpenURL(string url)
        {
            // This stub only logs the address, unlike Unity, which opens it in the default
            // browser.
            Debug.Log("OpenURL " + url);
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// Kept in the file named by PLAYERPREFS_FILE (PlayerPrefs.txt in the working directory when
    /// unset), a "key=value" line each, so that it lasts from one run to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string f_Path()
        {
            return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        }

        private static Dictionary<string, int> f_Load()
        {
            Dictionary<string, int> _prefs = new Dictionary<string, int>();
            if (File.Exists(f_Path()))
            {
                foreach (string _line in File.ReadAllLines(f_Path()))
                {
                    int _split = _line.LastIndexOf('=');
                    _prefs[_line.Substring(0, _split)] = int.Parse(_line.Substring(_split + 1));
                }
            }
            return _prefs;
        }

        public static bool HasKey(string key)
        {
            return f_Load().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int _value;
            return f_Load().TryGetValue(key, out _value) ? _value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> _prefs = f_Load();
            _prefs[key] = value;
            List<string> _lines = new List<string>();
            foreach (KeyValuePair<string, int> _p in _prefs)
            {
                _lines.Add(_p.Key + "=" + _p.Value);
            }
            File.WriteAllLines(f_Path(), _lines);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The WAV files in Resources/folder under the working directory; none without that folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string _folder = Path.Combine("Resources", path);
            // Any type but AudioClip gives an empty array in this stub, unlike Unity, which loads
            // every asset of type T found under the path.
            if (typeof(T) != typeof(AudioClip) || !Directory.Exists(_folder))
            {
                return new T[0];
            }
            List<T> _clips = new List<T>();
            foreach (string _file in Directory.GetFiles(_folder, "*.wav"))
            {
                _clips.Add(AudioClip.f_FromWav(Path.GetFileNameWithoutExtension(_file), _file) as T);
            }
            return _clips.ToArray();
        }
    }
}

// Stand-in for PreviewLabs.PlayerPrefs, the file-backed replacement of Unity's PlayerPrefs that
// the game uses to keep the player's and cars' values. A key/value store kept in
// Application.persistentDataPath/playerprefs.txt (one "key<TAB>value" a line), loaded on first
// use and written on each Set, so it survives a restart. Only the calls the game makes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        public const string FileName = "playerprefs.txt";

        static Dictionary<string, string> values;
        static string loadedPath;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        // Loaded on first use, and again when persistentDataPath has changed (tests).
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedPath != FilePath)
                {
                    Reload();
                }
                return values;
            }
        }

        /// <summary>Reads the file again from the current persistentDataPath.</summary>
        static void Reload()
        {
            loadedPath = FilePath;
            values = new Dictionary<string, string>();
            if (File.Exists(loadedPath))
            {
                foreach (string line in File.ReadAllLines(loadedPath))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values)
            {
                lines.Add(kv.Key + "\t" + kv.Value);
            }
            // Unity's persistentDataPath always exists; the stand-in's may not yet.
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllLines(loadedPath, lines);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s;
            return Values.TryGetValue(key, out s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string s;
            return Values.TryGetValue(key, out s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        /// <summary>Kept as "r,g,b,a".</summary>
        public static void SetColor(string key, Color value)
        {
            Set(key, string.Join(",",
                value.r.ToString("R", CultureInfo.InvariantCulture),
                value.g.ToString("R", CultureInfo.InvariantCulture),
                value.b.ToString("R", CultureInfo.InvariantCulture),
                value.a.ToString("R", CultureInfo.InvariantCulture)));
        }

        public static Color GetColor(string key, Color defaultValue)
        {
            string s;
            if (!Values.TryGetValue(key, out s))
            {
                return defaultValue;
            }
            string[] p = s.Split(',');
            return new Color(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture),
                float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture));
        }
    }
}

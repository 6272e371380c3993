/*
 * Reads the language table the first time Instance is used and answers every later lookup from
 * that in-memory dictionary, falling back to the caller's default for unknown keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Language
{
    /// <summary>
    /// Strings of the text asset Resources/language.txt, one "key=value" per line.
    /// </summary>
    public class LanguageService
    {
        private static LanguageService instance;

        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static LanguageService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageService();
                }
                return instance;
            }
        }

        private LanguageService()
        {
            TextAsset asset = Resources.Load("language") as TextAsset;
            // Without the asset the table stays empty, so GetStringByKey returns defaultValue for
            // every key.
            if (asset == null)
            {
                return;
            }
            foreach (string line in asset.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int index = line.IndexOf('=');
                // Skips lines with no '=' or an empty key; the value keeps all after the first
                // '=', so "a=b=c" stores "b=c" under "a", and a repeated key keeps its last value.
                if (index > 0)
                {
                    strings[line.Substring(0, index)] = line.Substring(index + 1);
                }
            }
        }

        /// <summary>
        /// The value stored under key, or defaultValue when the key is missing.
        /// </summary>
        public string GetStringByKey(string key, string defaultValue)
        {
            string value;
            return strings.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}

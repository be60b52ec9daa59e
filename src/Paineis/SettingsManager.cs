/*
 * Reads appSettings values and resolves localised text. Each name is prefixed with the current
 * language code, falls back to an "ALL_" entry, follows "{SAME_AS} " redirects and expands {Name}
 * placeholders. The final string is cached.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;

namespace SELTEZA.Paineis {
    internal static class SettingsManager {
        private static AppSettingsReader set = new AppSettingsReader();
        private static Dictionary<string, string> cache = new Dictionary<string, string>();
        private static Regex regexCommands = new Regex(@"\{[a-zA-Z]*\}", RegexOptions.IgnoreCase);

        public static int getSettingI(string name) {
            return (int)set.GetValue(name, typeof(int));
        }

        public static string getSettingS(string name) {
            return (string)set.GetValue(name, typeof(string));
        }

        /// <summary>
        /// The language code is re-read from the "LANG" + index setting only when the selected
        /// language index changes.
        /// </summary>
        private static int lastLangIdx = -1;
        private static string lastLangString = "";

        public static string getText(string name) {
            if (lastLangIdx != Properties.Settings.Default.Language) {
                lastLangIdx = Properties.Settings.Default.Language;
                lastLangString = getSettingS("LANG" + lastLangIdx);
            }
            string lang = lastLangString;
            // Cache keys carry the language code, for example "EN_Save", so entries cached for one
            // language are never returned for another.
            string fullIdentifier = lang + "_" + name;
            try {
                if (cache.ContainsKey(fullIdentifier)) return cache[fullIdentifier];
                string value = getValue(fullIdentifier);
                if (value == null) value = getValue("ALL_" + name);
                // The prefix is 10 characters long; the rest of the value is treated as another
                // text name and resolved recursively.
                if (value.StartsWith("{SAME_AS} ")) {
                    value = getText(value.Substring(10));
                    cache.Add(fullIdentifier, value);
                    return value;
                }
                value = value.Replace("\\r\\n", "\r\n");
                // Each {Word} token is replaced by getText(Word), so the substituted text is
                // itself fully resolved.
                for (Match m = regexCommands.Match(value); m.Success; m = m.NextMatch()) {
                    String key = m.Value.Substring(1, m.Value.Length - 2);
                    value = value.Replace(m.Value, getText(key));
                }
                cache.Add(fullIdentifier, value);
                return value;
            } catch {
                string value = lang + "_" + name;
                cache.Add(fullIdentifier, value);
                return value;
            }

        }
        
        /// <summary>
        /// Missing or unreadable keys come back as null instead of an exception.
        /// </summary>
        private static string getValue(String key){
            try {
                return (string)set.GetValue(key, typeof(string));
            } catch { return null; }
        }
    }
}

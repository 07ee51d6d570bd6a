/*
 * Keeps one active language table in a singleton and resolves display strings through it. Each
 * Language subclass fills its hashtable in Init, which the base constructor calls. GetString looks
 * up a key, then expands any $key$ tokens in the result by looking them up in turn.
 */
using System;

namespace Life
{
    class LanguageManager : MonoBehaviourSingleton<LanguageManager>
    {
        public enum Languages
        {
            Russian,
            English,
            German,
            Spanish,
            Italian
        }

        /// <summary>
        /// Starts in English, so lookups work before SetLanguage is ever called.
        /// </summary>
        LanguageManager() { currentLanguage = new LanguageEnglish(); }

        Language currentLanguage;

        public string GetCurrentLanguage()
        {
            return currentLanguage.LangName;
        }

        public static void SetLanguage(Languages l)
        {
            switch (l)
            {
                case Languages.Russian: Instance.currentLanguage = new LanguageRussian(); break;
                case Languages.English: Instance.currentLanguage = new LanguageEnglish(); break;
                // German, Spanish and Italian have no case, so they get English.
                default: Instance.currentLanguage = new LanguageEnglish(); break;
            }
        }

        public static string GetString(string str)
        {
            string result = Instance.currentLanguage.GetString(str);
            // If "greet" maps to "Hi $name$" and "name" has no entry, the token is replaced by
            // "name", giving "Hi name".
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(result, @"\$([\S]+)\$"))
            {
                string key = match.Groups[1].Value;
                result = result.Replace(match.Value, GetString(key));
            }
            return result;
        }
    }

    abstract class Language
    {
        public Language()
        {
            // Init runs here, before any subclass constructor body.
            Init();
        }

        public abstract void Init();

        public string LangName = string.Empty;

        public System.Collections.Hashtable strings = new System.Collections.Hashtable();


        public void Add(string id, string translate)
        {
            // Hashtable.Add throws on a duplicate id.
            strings.Add(id, translate);
        }

        public string GetString(string str)
        {
            // An unknown id is returned unchanged, so a missing translation shows the key itself.
            if (strings.ContainsKey(str))
                return strings[str] as string;
            else
                return str;
        }
    }
}

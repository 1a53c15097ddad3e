// Stand-in for SmartLocalization's LanguageManager: strings per language from Resources/Localization/<code>.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager _instance;
        private Dictionary<string, string> _texts;

        static LanguageManager()
        {
            EngineHost.OnReset += () => _instance = null;
        }

        private LanguageManager()
        {
            Load("en");
        }

        public static LanguageManager Instance
        {
            get { return _instance ?? (_instance = new LanguageManager()); }
        }

        public event Action<LanguageManager> OnChangeLanguage;

        public string CurrentLanguage { get; private set; }

        public string GetTextValue(string key)
        {
            string text;
            // Unknown keys, and all keys when the language file is missing, return the key itself;
            // SmartLocalization logs an error and returns null.
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        public void ChangeLanguage(string code)
        {
            Load(code);
            Debug.Log("language " + code);
            OnChangeLanguage?.Invoke(this);
        }

        private void Load(string code)
        {
            CurrentLanguage = code;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".json");
            _texts = File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }
    }
}

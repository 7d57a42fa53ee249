/*
 * Loads message strings for one language from an XML file and hands them out as TranslationItem
 * values whose %1, %2 markers can be filled with arguments. Translations is a lazily created
 * shared instance: the first GetTranslation call fixes the folder and language, and later calls
 * return that instance and ignore their arguments. The static AddTranslation and ChangeTranslation
 * act on that instance, so GetTranslation must run first. Lookups through the indexer or GetString
 * also record which names were found and which whole keys were missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

namespace HTMLReplacerNamespace
{
    [ComVisible(false)]
    public class TranslationItem
    {
        private string value = "";

        public TranslationItem(string Value)
        {
            value = Value;
        }

        /// <summary>
        /// Replaces %1 with the first argument, %2 with the second and so on, in order, and a null
        /// argument becomes an empty string. Example: the value "%1 not found in %2" with ("Grid1",
        /// "Page1") gives "Grid1 not found in Page1".
        /// </summary>
        public string GetParametrizedString(params string[] args)
        {
            string result = value;
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                result = result.Replace("%" + (i + 1), arg ?? "");
            }
            
            return result;
        }        

        public static implicit operator string(TranslationItem item)
        {
            return item.ToString();
        }

        /// <summary>
        /// This conversion lets plain strings be stored in translatedStrings and returned from the
        /// indexer without explicit wrapping.
        /// </summary>
        public static implicit operator TranslationItem(string key)
        {
            return new TranslationItem(key);
        }

        public override string ToString()
        {
            return value;
        }
    }

    [ComVisible(false)]
    public class Translations
    {
        /// <summary>
        /// The shared instance, created by the first GetTranslation call.
        /// </summary>
        private static Translations _translation = null;

        public string Language {
            get { return _lang; }
            // Setting the language reloads the strings at once.
            set {
                _lang = value;
                ParseLang();
            }
        }
        private string _lang = "";        

        /// <summary>
        /// Names found in translatedStrings on lookup, whether as a whole key or inside braces.
        /// </summary>
        private Dictionary<string, bool> usedStrings = new Dictionary<string, bool>();
        /// <summary>
        /// Whole keys that had no translation when looked up.
        /// </summary>
        private Dictionary<string, bool> uniqueStrings = new Dictionary<string, bool>();
        private Dictionary<string, TranslationItem> translatedStrings = new Dictionary<string, TranslationItem>();
        private string _folderPath = "";

        private Translations(string Path)
        {
            GetFolderPath(Path);

            _lang = "English";
            ParseLang();
        }

        private Translations(string Path, string language)
        {
            GetFolderPath(Path);
            
            _lang = language;
            ParseLang();
        }

        public static Translations GetTranslation(string Path)
        {
            if (_translation == null)
            {
                _translation = new Translations(Path);
            }
            return _translation;
        }

        public static Translations GetTranslation(string Path, string language)
        {
            if (_translation == null)
            {
                _translation = new Translations(Path, language);
            }
            return _translation;
        }

        public static void AddTranslation(string key, string newValue)
        {
            if (!_translation.translatedStrings.ContainsKey(key))
            {
                _translation.translatedStrings.Add(key, new TranslationItem(newValue));
            }
        }

        public static void ChangeTranslation(string key, string newValue)
        {
            if (_translation.translatedStrings.ContainsKey(key))
            {
                _translation.translatedStrings[key] = new TranslationItem(newValue);
            }
            else
            {
                _translation.translatedStrings.Add(key, new TranslationItem(newValue));
            }
        }

        /// <summary>
        /// When the key holds {name} tokens, each token with a translation is replaced by it and
        /// unknown tokens are left in place. Only a key with no tokens is looked up whole; if it is
        /// missing, it is returned unchanged and noted in uniqueStrings. Example: with BTN mapped
        /// to "Button", "Save {BTN}" gives "Save Button".
        /// </summary>
        public TranslationItem this[string key]
        {
            get
            {
                // The lazy .*? makes each {...} pair a separate match, so "{A} and {B}" yields two
                // tokens rather than one.
                Regex re = new Regex(@"\{(.*?)\}");
                var matches = re.Matches(key);
                foreach (Match match in matches)
                {
                    string str = match.Value.Substring(1, match.Value.Length - 2);
                    if (translatedStrings.ContainsKey(str))
                    {
                        key = key.Replace('{' + str + '}', translatedStrings[str]);
                        if (!usedStrings.ContainsKey(str))
                            usedStrings.Add(str, true);
                    }
                }

                if (matches.Count == 0)
                {
                    if (translatedStrings.ContainsKey(key))
                    {
                        if (!usedStrings.ContainsKey(key))
                            usedStrings.Add(key, true);

                        key = translatedStrings[key];
                    }
                    else
                    {
                        uniqueStrings[key] = true;
                    }
                }

                return key;
            }
        }

        public TranslationItem GetString(string key)
        {
            return this[key];
        }

        /// <summary>
        /// With no path given, the folder of the executing assembly's HTMLReplacer.dll module is
        /// used, cut just before the module's name. Either way, a file-name prefix is appended, so
        /// ParseLang only adds the language and .xml.
        /// </summary>
        private void GetFolderPath(string componentsPath) {
            if (String.IsNullOrEmpty(componentsPath))
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Module myModule = executingAssembly.GetModule("HTMLReplacer.dll");
                _folderPath = myModule.FullyQualifiedName;
                _folderPath = _folderPath.Substring(0, _folderPath.IndexOf(myModule.Name));
            }
            else
            {
                _folderPath = componentsPath;
            }

            _folderPath = _folderPath + "\\Translations\\IDE\\PreviewCreator.";
        }

        private void ParseLang()
        {
            // For example, the language "English" gives a path ending in
            // PreviewCreator.English.xml.
            string filePath =
                _folderPath +
                _lang + ".xml";
            // A missing file returns early and keeps the current strings; otherwise the strings
            // are cleared and refilled from every key element, keyed by its name attribute.
            if (!File.Exists(filePath)) return;
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, external resources referenced by the document are not
            // resolved while loading.
            doc.XmlResolver = null;
            doc.Load(filePath);
            translatedStrings.Clear();
            string currentKey = "";
            try
            {
                foreach (XmlNode nd in doc.SelectNodes("//key"))
                {
                    currentKey = nd.InnerText;
                    translatedStrings.Add(nd.Attributes["name"].Value, nd.InnerText);
                }
            }
            catch (Exception)
            {
                // Any failure while adding, such as Dictionary.Add rejecting a repeated name, is
                // rethrown as a duplicate-key error naming currentKey, the inner text of the
                // element being added.
                throw new Exception(String.Format("The key \"{0}\" is duplicated in \"{1}\" language.",
                    currentKey,
                    _lang));
            }
        }
    }
}

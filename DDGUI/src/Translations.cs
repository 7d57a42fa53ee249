/*
 * Loads UI strings for one language from an XML file and resolves keys to them. Translations is a
 * single shared instance created by GetTranslation; its folder path and language choose the file.
 * ParseLang fills a dictionary from the file's key elements, both at construction and whenever
 * Language is set. The indexer returns either the translation of a whole key or the key with its
 * {name} placeholders replaced. TranslationItem wraps the result so that %1, %2 and so on can be
 * filled in with arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Xml;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class TranslationItem
    {
        private string value = "";

        public TranslationItem(string Value)
        {
            value = Value;
        }

        /// <summary>
        /// Replaces "%1" with the first argument, "%2" with the second and so on; null arguments
        /// become empty. For example, "Open %1 in %2" with ("a", "b") gives "Open a in b".
        /// </summary>
        public string GetParametrizedString(params string[] args)
        {
            string output = value;
            int counter = 0;
            foreach (string s in args)
            {
                counter++;
                output = output.Replace("%" + counter, s ?? "");
            }
            return output;
        }

        public static implicit operator string(TranslationItem item)
        {
            return item.ToString();
        }

        /// <summary>
        /// Lets a plain string be returned where a TranslationItem is expected, as the indexer
        /// does.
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

    /// <summary>
    /// Class encapsulate loading translations files.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Translations
    {
        /// <summary>
        /// Single shared instance; the first GetTranslation call decides its folder and language.
        /// </summary>
        private static Translations _translation;
        private string _lang = "";

        private Dictionary<string, bool> usedStrings = new Dictionary<string, bool>();
        private Dictionary<string, bool> uniqueStrings = new Dictionary<string, bool>();

        /// <summary>
        /// Translation text by key name, filled from the key elements of the language file.
        /// </summary>
        private Dictionary<string, TranslationItem>
           translatedStrings = new Dictionary<string, TranslationItem>();

        private string _folderPath = "";

        /// <summary>
        /// Setting the language reloads strings from the matching file; if that file is missing,
        /// the previous strings stay.
        /// </summary>
        public string Language
        {
            get { return _lang; }
            set
            {
                _lang = value;
                ParseLang();
            }
        }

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

        /// <summary>
        /// Later calls return the existing instance and ignore their arguments.
        /// </summary>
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

        /// <summary>
        /// Both static edits need an instance created through GetTranslation first. This one keeps
        /// an existing value, while ChangeTranslation overwrites it.
        /// </summary>
        public static void AddTranslation(string key, string newValue)
        {
            if (_translation.translatedStrings.ContainsKey(key) == false)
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
        /// In a key containing {name} placeholders, each known name is replaced by its translation
        /// and unknown ones are left as they are. For example, "{OK} now" with OK mapped to "Fine"
        /// gives "Fine now". A key without placeholders is looked up whole, and when it is missing
        /// the key itself is returned.
        /// </summary>
        public TranslationItem this[string key]
        {
            get
            {
                // The match is lazy, so "{a}{b}" yields two placeholders rather than one spanning
                // both.
                Regex regex = new Regex(@"\{(.*?)\}");
                MatchCollection varName = regex.Matches(key);
                string s;
                foreach (Match match in varName)
                {
                    s = match.Value.Substring(1, match.Value.Length - 2);
                    if (translatedStrings.ContainsKey(s))
                    {
                        key = key.Replace('{' + s + '}', translatedStrings[s]);
                        if (!usedStrings.ContainsKey(s))
                        {
                            usedStrings.Add(s, true);
                        }
                    }
                }
                if (varName.Count == 0)
                {
                    if (translatedStrings.ContainsKey(key))
                    {
                        if (!usedStrings.ContainsKey(key))
                        {
                            usedStrings.Add(key, true);
                        }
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
        /// Falls back to the alternative key when the lookup returns the key unchanged, which also
        /// happens when a key's translation equals the key itself.
        /// </summary>
        public TranslationItem GetStringAlternative(string key, string alternativeKey)
        {
            TranslationItem tempKey = this[key];
            if (tempKey.ToString() == key)
            {
                return this[alternativeKey];
            }
            else
            {
                return tempKey;
            }
        }

        /// <summary>
        /// Builds the file prefix. For example, the path "C:\App" gives
        /// "C:\App\Translations\IDE\DataDictionary.", and ParseLang then appends "English.xml". An
        /// empty path uses the folder of the assembly module found by name.
        /// </summary>
        private void GetFolderPath(string componentsPath)
        {
            if (string.IsNullOrEmpty(componentsPath))
            {
                Assembly file = Assembly.GetExecutingAssembly();
                Module modu = file.GetModule("gui.dll") ?? file.GetModule("DataDictionaryTree.dll");
                _folderPath = modu.FullyQualifiedName;
                _folderPath = _folderPath.Substring(0, _folderPath.IndexOf(modu.Name));
            }
            else
            {
                _folderPath = componentsPath;
            }
            _folderPath += "\\Translations\\IDE\\DataDictionary.";
        }

        private void ParseLang()
        {
            string html_path = _folderPath + _lang + ".xml";
            if (!File.Exists(html_path))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(html_path);
            // Clearing happens only after the file has loaded, but a failure below leaves the set
            // partly filled.
            translatedStrings.Clear();
            string tempString="";
            try
            {
                XmlNodeList xnl = doc.SelectNodes("//key");
                foreach (XmlNode xn in xnl)
                {
                    tempString = xn.InnerText;
                    translatedStrings.Add(xn.Attributes["name"].Value, new TranslationItem(xn.InnerText));
                }
            }
            catch (Exception)
            {
                // Any failure while adding keys, such as a repeated name attribute, is reported as
                // an exception that names the language.
                throw new Exception(string.Format("The key \"{0}\" is duplicated in \"{1}\" language.", tempString, _lang));
            }
        }
    }

}

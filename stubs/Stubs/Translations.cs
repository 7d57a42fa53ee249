// Stand-in for the host's translations library (CCLANGLib): texts by key, read from a "key=value" per line file;
// a key with no text comes back as given.
using System.Collections.Generic;
using System.IO;

namespace CCLANGLib
{
    public interface ICCTranslations
    {
        string get_resourceString(string key);
        string get_helpStringParam(string key, object args);
    }

    public interface CCTranslations : ICCTranslations { }

    public class CCTranslationsClass : CCTranslations
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public CCTranslationsClass() { }

        public CCTranslationsClass(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                int i = line.IndexOf('=');
                if (i > 0) _texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }

        public string get_resourceString(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>The text for the key with {0}, {1}... replaced by the arguments.</summary>
        public string get_helpStringParam(string key, object args)
        {
            string text = get_resourceString(key);
            if (args is System.Collections.IList list)
                for (int i = 0; i < list.Count; i++) text = text.Replace("{" + i + "}", System.Convert.ToString(list[i]));
            return text;
        }
    }
}

// Stand-in for the host's options store (CCOPTIONSLib): section/key values kept in a tab-separated file
// (OptionsDataClass.FilePath, by default under the user's application data folder).
using System;
using System.Collections.Generic;
using System.IO;

namespace CCOPTIONSLib
{
    public interface IOptionsData
    {
        string get_item(string section, string key);
        void set_item(string section, string key, string value);
    }

    public delegate void _IOptionsDataEvents_ChangedEventHandler(string bstrSubFolder, string bstrName, string pOldVal, string pNewVal);

    public interface OptionsData : IOptionsData { event _IOptionsDataEvents_ChangedEventHandler Changed; }

    public class OptionsDataClass : OptionsData
    {
        /// <summary>Raised by set_item when the stored value changes.</summary>
        public event _IOptionsDataEvents_ChangedEventHandler Changed;

        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BackEnd", "options.txt");

        private static Dictionary<string, string> Read()
        {
            var items = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] parts = line.Split(new[] { '\t' }, 3);
                    if (parts.Length == 3) items[parts[0] + "\t" + parts[1]] = parts[2];
                }
            return items;
        }

        /// <summary>The stored value, or "" when none is stored.</summary>
        public string get_item(string section, string key)
        {
            string value;
            return Read().TryGetValue(section + "\t" + key, out value) ? value : "";
        }

        public void set_item(string section, string key, string value)
        {
            var items = Read();
            string old;
            items.TryGetValue(section + "\t" + key, out old);
            items[section + "\t" + key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var lines = new List<string>();
            foreach (var kv in items) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
            if (old != value) Changed?.Invoke(section, key, old ?? "", value);
        }
    }
}

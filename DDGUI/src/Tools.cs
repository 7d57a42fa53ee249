/*
 * Adds or removes identifier delimiters around a name that may be qualified with one dot. The add
 * mode wraps only the parts that contain a space. The remove mode strips every delimiter
 * occurrence. A null or empty name is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;


namespace DD.GUI
{
    internal static class Tools
    {
        public enum NormalizeNameType
        {
            AddDelimiters = 0,
            RemoveDelimiters = 1,
        }

        public static string NormalizeName(string name, NormalizeNameType normalizeType, string leftDelimiter, string rightDelimiter)
        {
            if (String.IsNullOrEmpty(name))
            {
                return name;
            }

            switch (normalizeType)
            {
                case NormalizeNameType.AddDelimiters: //Add
                    List<string> strList = new List<string>();

                    // The name is split at the first dot only. For example, "a.b.c" becomes the
                    // parts "a" and "b.c", and "b.c" is then treated as a single part.
                    if (name.IndexOf(".") != -1)
                    {
                        String s1 = name.Substring(0, name.IndexOf("."));
                        String s2 = name.Substring(name.IndexOf(".") + 1);
                        strList.Add(s1);
                        strList.Add(s2);
                    }
                    else
                    {
                        strList.Add(name);
                    }

                    for (int i = 0; i < strList.Count; i++)
                    {
                        // Each delimiter is added only if it is missing. With "[" and "]", the
                        // name "my schema.my table" becomes "[my schema].[my table]", and "[my
                        // schema]" stays as it is.
                        if (strList[i].IndexOf(" ") != -1)
                        {
                            if (!strList[i].StartsWith(leftDelimiter))
                            {
                                strList[i] = leftDelimiter + strList[i];
                            }

                            if (!strList[i].EndsWith(rightDelimiter))
                            {
                                strList[i] = strList[i] + rightDelimiter;
                            }
                        }
                    }

                    if(strList.Count >0 ) name = strList[0];
                    for (int i = 1; i < strList.Count; i++)
                    {
                        name = name + "." + strList[i];
                    }
                    break;

                // Delimiters are removed anywhere in the string, not only at the ends. For
                // example, "[a].[b]" becomes "a.b".
                case NormalizeNameType.RemoveDelimiters:
                    if (!String.IsNullOrEmpty(leftDelimiter))
                    {
                        name = name.Replace(leftDelimiter, "");
                    }
                    if (!String.IsNullOrEmpty(rightDelimiter))
                    {
                        name = name.Replace(rightDelimiter, "");
                    }
                    break;

                default:
                    break;
            }
            return name;
        }

    }
}

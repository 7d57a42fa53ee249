/*
 * Provides static logging helpers. Write passes an exception's text to Log, and ListToString joins
 * path segments behind a root prefix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    /// <summary>
    /// Простой класс-логгер
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class Logger
    {
        public static void Log(string msg)
        {
        }

        public static string ListToString(List<string> path)
        {
            // Each segment gets a leading backslash and is appended after "root\"; an empty list
            // returns just "root\".
            string txt = "root\\";
            foreach (string str in path)
            {
                txt += "\\" + str;
            }
            return txt;
        }
               
        public static void Write(Exception e)
        {
            // Null exceptions are ignored, and anything thrown while logging is swallowed, so
            // reporting an error never raises a new one.
            if (e == null)
                return;
            try
            {
                Log(e.ToString());
            }
            catch { }
        }

    }
}

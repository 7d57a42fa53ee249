/*
 * Converts a parameter direction name from XML into a ParameterDirection, ignoring case and
 * falling back to InputOutput.
 */
using System;
using System.Data;

namespace ELRINEX.Xml
{
    internal static class DbParameterDirectionParser
    {

        const string Input = "Input";
        const string Output = "Output";
        const string InputOutput = "InputOutput";
        const string ReturnValue = "ReturnValue";

        
        /// <summary>
        /// Names are compared ordinally and without regard to case, so "output" gives Output, while
        /// null, empty or unknown text such as "In" gives InputOutput, the same result as
        /// "InputOutput" itself.
        /// </summary>
        public static ParameterDirection Parse(string p) {
            if (string.Equals(p, Input, StringComparison.OrdinalIgnoreCase))
                return ParameterDirection.Input;
            if (string.Equals(p, Output, StringComparison.OrdinalIgnoreCase))
                return ParameterDirection.Output;
            if (string.Equals(p, InputOutput, StringComparison.OrdinalIgnoreCase))
                return ParameterDirection.InputOutput;
            if (string.Equals(p, ReturnValue, StringComparison.OrdinalIgnoreCase))
                return ParameterDirection.ReturnValue;
            // default
            return ParameterDirection.InputOutput;
        }

    } // class DbParameterDirectionParser
}

using System;

namespace ELRINEX.DataDictionary
{
	/// <summary>
	/// Maps data dictionary type names to ElrinexSimpleTypes values as ints.
	/// </summary>
	public class DDTypes
	{
        /// <summary>
        /// Matching is case-sensitive; unknown names and null fall back to CCText, the same as
        /// "Text".
        /// </summary>
        public static int GetType(string ddType)
        {
            switch (ddType)
            {
                case "Text":
                    return (int)ElrinexSimpleTypes.CCText;
                case "Integer":
                    return (int)ElrinexSimpleTypes.CCInteger;
                case "Float":
                    return (int)ElrinexSimpleTypes.CCFloat;
                case "Single":
                    return (int)ElrinexSimpleTypes.CCSingle;
                case "Date":
                    return (int)ElrinexSimpleTypes.CCDateTime;
                case "Boolean":
                    return (int)ElrinexSimpleTypes.CCBoolean;
                case "Memo":
                    return (int)ElrinexSimpleTypes.CCMemo;
                default:
                    return (int)ElrinexSimpleTypes.CCText;
            }
        }

	}
}

using System;

namespace ELRINEX.Common
{
    /// <summary>
    /// Common delimiter strategy, use most common Microsoft Access and T-SQL style with '[' and ']' marks
    /// </summary>
    class CommonDelimitersStrategy:DelimitersStrategy
    {
        #region Data Fields
        private string LEFT_DELIMETER = "[";
        private string RIGHT_DELIMITER = "]";
        #endregion

        /// <summary>
        /// Constructs the object
        /// </summary>
        public CommonDelimitersStrategy()
        {
        }

        /// <summary>
        /// Checks if the keyword has delimiters
        /// </summary>
        /// <param name="keyword">Keyword to check</param>
        /// <returns>True - delimiter exists</returns>
        public override bool IsInDelimiters(string keyword)
        {
            // A null keyword throws. Both marks must be present, so "[a" does not count as
            // delimited.
            return keyword.StartsWith(LEFT_DELIMETER) && keyword.EndsWith(RIGHT_DELIMITER);
        }

        /// <summary>
        /// Adds delimitters
        /// </summary>
        /// <param name="keyword">String where we have to add delimiters</param>
        public override void AddDelimiters(ref string keyword)
        {
            // Null and empty keywords are left as they are. The name is not escaped, so "a]b"
            // becomes "[a]b]".
            if (!string.IsNullOrEmpty(keyword))
                keyword = string.Format("{0}{1}{2}", LEFT_DELIMETER, keyword, RIGHT_DELIMITER);
        }

        /// <summary>
        /// Checks if the keyword has specific symbol, like - space
        /// </summary>
        /// <param name="keyWords">Keyword to check</param>
        /// <returns>True if keyword has specific symbol</returns>
        public override bool ContainsSpecificSymbol(string keyWords)
        {
            bool iscontain = false;
            // Without a configuration or symbol list, no name is ever considered special.
            if (this.Configuration != null && this.Configuration.SpecificSymbols != null && this.Configuration.SpecificSymbols.Length > 0)
            {
                // All symbols are checked even after a match is found; the result is the same
                // either way.
                foreach (char item in this.Configuration.SpecificSymbols)
                    if (keyWords.Contains(item.ToString()))
                        iscontain = true;
            }
            return iscontain;
        }

        /// <summary>
        /// Checks if keyword contains reserved words, now always returns false
        /// </summary>
        /// <param name="keyWords">Keyword to check</param>
        /// <returns>False</returns>
        public override bool IsReservedWord(string keyWords)
        {
            return false;
        }

        /// <summary>
        /// Checks if the keyword needs delimeters
        /// </summary>
        /// <param name="keyword">Keyword to check</param>
        /// <returns>True - keyword needs delimetets</returns>
        public override bool IsDelimitersNeeded(string keyword)
        {
            // Since IsReservedWord is always false, only special symbols trigger quoting, and
            // names already in brackets are never wrapped twice.
            if ((IsReservedWord(keyword) || ContainsSpecificSymbol(keyword)) && !IsInDelimiters(keyword))
                return true;
            return false;
        }

        /// <summary>
        /// Removes delimiters from string
        /// </summary>
        /// <param name="keyword">String to remove delimiters</param>
        public override void RemoveDelimeters(ref string keyword)
        {
            if (IsInDelimiters(keyword))
            {
                // TrimEnd and TrimStart strip every repeated bracket, so "[[a]]" becomes "a", not
                // "[a]".
                keyword = keyword.TrimEnd(RIGHT_DELIMITER.ToCharArray());
                keyword = keyword.TrimStart(LEFT_DELIMETER.ToCharArray());
            }
        }

        /// <summary>
        /// Removes delimiters from string
        /// </summary>
        /// <param name="keyword">String eg. [Table]</param>
        /// <returns>String without delimiters eg. Table</returns>
        public override string RemoveDelimiterF(string keyword)
        {
            // Same trimming as RemoveDelimeters, but it returns a new string instead of changing a
            // ref argument.
            string str = keyword;
            if (IsInDelimiters(keyword))
            {
                str = str.TrimEnd(RIGHT_DELIMITER.ToCharArray());
                str = str.TrimStart(LEFT_DELIMETER.ToCharArray());
            }
            return str;
        }
    }
}

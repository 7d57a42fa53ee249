namespace CYDEREN
{
    /// <summary>
    /// Class for manipulations with delimiters in entity names of database
    /// </summary>
    internal static class Delimiters
    {
        /// <summary>
        /// Checks wether name needs delimiters
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="db">database</param>
        /// <returns>true if name needs delimiters</returns>
        public static bool IsDelimitersNeed(string name, object db)
        {
            // No name is reported as needing delimiters for any database, so callers never take
            // the quoting branch based on this check.
            return false;
        }

        /// <summary>
        /// Add delimiters in entity name of the database
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="db">database</param>
        /// <returns>string with delimiters</returns>
        public static string AddDelimiters(string name, object db)
        {
            // The name is returned unchanged, including null or empty input, because no delimiters
            // are added for any database.
            return name;
        }

        /// <summary>
        /// Left delimiter for the database
        /// </summary>
        /// <param name="db">database</param>
        /// <returns>left delimiter</returns>
        public static string LeftDelimiter(object db)
        {
            // Empty left and right delimiters keep concatenations such as left + name + right
            // equal to the bare name.
            return string.Empty;
        }

        /// <summary>
        /// Right delimiter for the database
        /// </summary>
        /// <param name="db">database</param>
        /// <returns>right delimiter</returns>
        public static string RightDelimiter(object db)
        {
            return string.Empty;
        }

        /// <summary>
        /// Removes delimiters from name of db entity
        /// </summary>
        /// <param name="db">database</param>
        /// <returns>name withoit delimiters</returns>
        public static string RemoveDelimiters(string name, object db)
        {
            // Returns the name as given; since no delimiters are ever added, there are none to
            // strip.
            return name;
        }

        /// <summary>
        /// Retirn true if string contains reserved symbols
        /// </summary>
        /// <param name="name">string to check</param>
        /// <param name="db">database</param>
        /// <returns>true if name contains reserved symbols</returns>
        public static bool IsInDilimiters(string name, object db)
        {
            // Always false, consistent with the other members treating no name as delimited.
            return false;
        }
    }
}

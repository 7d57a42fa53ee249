
namespace ELRINEX.DBMS
{
    /// <summary>
    /// The aim of this class is to build
    /// some ansi 92 query.
    /// </summary>
    internal static class Ansi92Queries
    {
        /// <summary>
        /// Doubles each single quote for use in an ANSI 92 string literal: O'Hare becomes
        /// O''Hare. Null input returns null.
        /// </summary>
        public static string Escape(string s)
        {
            if (s != null)
            {
                return s.Replace("'", "''");
            }
            return null;
        }
    }
}

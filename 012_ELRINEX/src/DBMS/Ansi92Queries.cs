
namespace ELRINEX.DBMS
{
    /// <summary>
    /// The aim of this class is to build
    /// some ansi 92 query.
    /// </summary>
    internal static class Ansi92Queries
    {
        /// <summary>
        /// Replaces each single quote with an HTML character reference: O'Hare becomes
        /// O&amp;#39;Hare. Null input returns null.
        /// </summary>
        public static string Escape(string s)
        {
            if (s != null)
            {
                return s.Replace("'", "&#39;");
            }
            return null;
        }
    }
}

namespace CCDB
{
    /// <summary>
    /// Texts of the errors raised by the DSN browser and the SQL lexer.
    /// </summary>
    internal static class Messages
    {
        public const string ODBC_CONTROL_ALREADY_RUN = "The ODBC data source administrator is already running.";
        public const string INVALID_STRING = "The string to parse is not set.";
    }
}

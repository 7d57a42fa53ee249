namespace ELRINEX.Common
{
    /// <summary>
    /// Class describes full name of provider, short name, specific symbols, path to IDbMetadata cache file
    /// </summary>
    public class DbConfig
    {
        #region Public properties
        public string Name = string.Empty;
        public string Caption = string.Empty;
        /// <summary>
        /// The set includes a space, so any name containing a space needs delimiters.
        /// </summary>
        public string SpecificSymbols = @"~`!$%^&*()-=+{};:'/?.>,<\ ";
        public string PathToCacheXml = null;
        #endregion
    }
}

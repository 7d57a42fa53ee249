namespace CCDB
{
    /// <summary>
    /// Texts of the host's translations (CCLANGLib) by key, with {0}, {1}... filled from args.
    /// </summary>
    internal class TranslationWrapper
    {
        private CCLANGLib.ICCTranslations translations = new CCLANGLib.CCTranslationsClass();

        public string GetResourceString(string key, params object[] args)
        {
            return args.Length > 0 ? translations.get_helpStringParam(key, args) : translations.get_resourceString(key);
        }
    }
}

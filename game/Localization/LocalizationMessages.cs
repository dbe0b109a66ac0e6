namespace Localization
{
    internal static class LocalizationMessages
    {
        internal const string LocalizationMenuName = "Localization";
        internal const string LocalizartionError = "Localization System Error: ";
        internal const string NoInvariantCulture = LocalizartionError + "No Invariant LanguagePack";
        internal const string NullCultureInfoRef = LocalizartionError + "Null CultureInfo Reference";
        internal const string LanguagePackNotExist = LocalizartionError + "LanguagePack Not Exist ";
        internal const string NullKeyMessage = LocalizartionError + "Null key reference";
        /// <summary>
        /// Builds the error text for a key that is missing from the loaded pack.
        /// </summary>
        internal static string WrongKeyMessage(string key)
        {
            return string.Format("{0}Key \"{1}\" NotExist", LocalizartionError, key);
        }

        internal static string ErrorMessage(string message)
        {
            return LocalizartionError + message;
        }
    }
}

/*
 * Holds the localization system's fixed error texts, each built on one shared prefix, with two
 * helpers that put that prefix before a key or a free message.
 */
namespace Localization
{
    internal static class LocalizationMessages
    {
        internal const string LocalizationMenuName = "Localization";
        internal const string LocalizationError = "Localization System Error: ";
        internal const string NoInvariantCulture = LocalizationError + "No Invariant LanguagePack";
        internal const string NullCultureInfoRef = LocalizationError + "Null CultureInfo Reference";
        /// <summary>
        /// Ends in a space, so any text appended to it stays separated.
        /// </summary>
        internal const string LanguagePackNotExist = LocalizationError + "LanguagePack Not Exist ";
        internal const string NullKeyMessage = LocalizationError + "Null key reference";
        /// <summary>
        /// Builds the error text for a key that is missing from the loaded pack.
        /// </summary>
        internal static string WrongKeyMessage(string key)
        {
            // For the key title this gives: Localization System Error: Key "title" NotExist.
            return string.Format("{0}Key \"{1}\" NotExist", LocalizationError, key);
        }

        internal static string ErrorMessage(string message)
        {
            return LocalizationError + message;
        }
    }
}

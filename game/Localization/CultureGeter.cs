/*
 * Works out the device's culture once and caches it in a read-only field that the currentCulture
 * property serves. The lookup depends on the platform: the Windows system LCID through a native
 * call, the Java default locale on Android, or Unity's system language on every other platform.
 */
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Localization
{
    internal static class CultureGeter
    {
        private static readonly CultureInfo _currentCulture;

        /// <summary>
        /// Runs once, before the class is first used, so the platform query happens a single time
        /// per run.
        /// </summary>
        static CultureGeter()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                    _currentCulture = GetCultureWin();
                    break;
                case RuntimePlatform.WindowsPlayer:
                    _currentCulture = GetCultureWin();
                    break;
                case RuntimePlatform.Android:
                    _currentCulture = GetCultureAndroid();
                    break;

                default:
                    _currentCulture = GetCultureDefault(Application.systemLanguage);
                    break;
            }
        }

        [DllImport("KERNEL32.DLL")]
        private static extern int GetSystemDefaultLCID();

        internal static CultureInfo currentCulture
        {
            get
            {
                return _currentCulture;
            }
        }

        private static CultureInfo GetCultureWin()
        {
            return new CultureInfo(GetSystemDefaultLCID());
        }

        private static CultureInfo GetCultureAndroid()
        {
            AndroidJavaObject localeObj = new AndroidJavaClass("java.util.Locale")
                .CallStatic<AndroidJavaObject>("getDefault");
            string language = localeObj.Call<string>("getLanguage");
            string country = localeObj.Call<string>("getCountry");

            try
            {
                // An empty country gives a neutral name: language "en" with country "US" builds
                // "en-US", while "en" with no country stays "en".
                if (country.Length > 0)
                {
                    return new CultureInfo(language + "-" + country);
                }
                else
                {
                    return new CultureInfo(language);
                }
            }
            catch (System.Exception e)
            {
                // An unrecognised name falls back to the invariant culture instead of letting the
                // exception escape the static constructor.
                Debug.LogWarning("CultureGeter ANDROID Warning: CUltureInfo name Exception");
                Debug.LogException(e);
                return CultureInfo.InvariantCulture;
            }
        }

        private static CultureInfo GetCultureDefault(SystemLanguage language)
        {
            switch (language)
            {
                case SystemLanguage.ChineseSimplified:
                    return new CultureInfo("zh-CHS");
                case SystemLanguage.ChineseTraditional:
                    return new CultureInfo("zh-CHT");
            }

            // Other languages are found by matching the enum member name against each culture's
            // English name, so French finds the culture named "French". If nothing matches, the
            // result is null.
            return CultureInfo.GetCultures(CultureTypes.AllCultures)
                .FirstOrDefault(x => x.EnglishName == System.Enum.GetName(language.GetType(), language));
        }
    }
}

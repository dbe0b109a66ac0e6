/*
 * Loads language packs stored as binary resource sets inside Unity Resources text assets, one
 * asset per culture, at the paths CulturePathBuilder builds. Each asset is either copied into a
 * string dictionary or turned into a CultureInfo, and is then unloaded.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using UnityEngine;

namespace Localization
{
    internal static class LocalizationIO
    {
        internal const string LocalizationFileName = "LocalizationData";
        internal const string LocalizationPath = "LanguagePacks/";

        internal static Dictionary<string, string> LoadPack(CultureInfo info)
        {
            TextAsset resourceTextFile = Resources.Load(CulturePathBuilder(info)) as TextAsset;
            // A missing asset returns null, which LocalizationSystem takes as the cue to try the
            // parent culture.
            if (resourceTextFile == null) { return null; }

            var result = new Dictionary<string, string>();
            using (var stream = new System.IO.MemoryStream(resourceTextFile.bytes))
            using (var langResourceSet = new ResourceSet(stream))
            {
                foreach (System.Collections.DictionaryEntry item in langResourceSet)
                {
                    result.Add((string)item.Key, (string)item.Value);
                }
            }
            Resources.UnloadAsset(resourceTextFile);
            return result;
        }

        internal static List<CultureInfo> GetAvailableCultures()
        {
            TextAsset[] resourceTextFiles = Resources.LoadAll<TextAsset>(LocalizationPath);
            if (resourceTextFiles.Length == 0) { return null; }

            List<CultureInfo> result = new List<CultureInfo>();
            foreach (var item in resourceTextFiles)
            {
                // The culture name is the text after the last dot: "LocalizationData.fr-FR" gives
                // "fr-FR", and the bare "LocalizationData" gives an empty name, which is the
                // invariant culture.
                string cultureName = System.IO.Path.GetExtension(item.name).Replace(".",string.Empty);
                result.Add(new CultureInfo(cultureName));
                Resources.UnloadAsset(item);
            }

            return result;
        }

        internal static string CulturePathBuilder(CultureInfo info)
        {
            // The invariant pack has no suffix, and every other culture gets ".name" appended, for
            // example "LanguagePacks/LocalizationData.fr-FR".
            if (info.Equals(CultureInfo.InvariantCulture)) { return LocalizationPath + LocalizationFileName; }
            return string.Format("{0}{1}.{2}", LocalizationPath, LocalizationFileName, info.Name);
        }
    }
}

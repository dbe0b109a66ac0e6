/*
 * The concrete singleton that holds the active language pack as a dictionary and answers string
 * lookups from it. Setting currentCulture loads a pack through LocalizationIO, walking up parent
 * cultures until a pack exists. It then raises CultureChangedEvent so that listeners such as
 * TextLocalizator refresh their text. The invariant pack is loaded first, when the singleton
 * initializes.
 */
using System.Collections.Generic;
using System.Globalization;
using StandardAssets;
using UnityEngine;

namespace Localization
{
    [AddComponentMenu(LocalizationMessages.LocalizationMenuName + "/LocalizationSystem")]
    internal sealed class LocalizationSystem : LocalizationSystemBase
    {
        private CultureInfo _currentCulture;
        private Dictionary<string, string> resourcesDict;

        protected override void InitSingleton()
        {
            // Loading the invariant pack first checks that the base pack exists; if it does not,
            // the method returns before the available-culture list is filled.
            SetCulture(CultureInfo.InvariantCulture);
            if (resourcesDict == null)
            {
                Debug.LogError(LocalizationMessages.NoInvariantCulture);
                return;
            }

            avalibleCultures = LocalizationIO.GetAvailableCultures();
            if (avalibleCultures == null)
            {
                avalibleCultures = new List<CultureInfo>();
            }
        }

        public override CultureInfo currentCulture
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                SetCulture(value);
            }
        }

        internal override string GetString(string stringName)
        {
            string result = null;
            // A null or unknown key is logged and gives null, so callers must handle a null
            // result.
            try
            {
                result = resourcesDict[stringName];
            }
            catch (System.ArgumentNullException)
            {
                Debug.LogError(LocalizationMessages.NullKeyMessage);
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                Debug.LogError(LocalizationMessages.WrongKeyMessage(stringName));
            }
            return result;
        }

        public override List<CultureInfo> avalibleCultures { get; protected set; }

        public override CultureInfo systemCulture
        {
            get
            {
                // Reports the device culture only; reading it does not switch the active pack.
                return CultureGeter.currentCulture;
            }
        }

        private void SetCulture(CultureInfo newCulture)
        {
            if (newCulture == null)
            {
                Debug.LogError(LocalizationMessages.NullCultureInfoRef);
                return;
            }

            if (newCulture == currentCulture) { return; }

            resourcesDict = LocalizationIO.LoadPack(newCulture);
            // Falls back up the culture tree: for example, fr-CA with no pack tries fr, and then
            // the invariant culture.
            while (resourcesDict == null && newCulture != CultureInfo.InvariantCulture)
            {
                Debug.Log(LocalizationMessages.LanguagePackNotExist + newCulture.Name + " try Parent => " + newCulture.Parent);
                newCulture = newCulture.Parent;
                resourcesDict = LocalizationIO.LoadPack(newCulture);
            }

            if (resourcesDict == null)
            {
                ErrorControl.FailGame(LocalizationMessages.NoInvariantCulture);
            }
            _currentCulture = newCulture;

            // The event starts with an empty handler, so Invoke works even when nothing has
            // subscribed.
            CultureChangedEvent.Invoke(this);
        }

        internal override event System.Action<LocalizationSystemBase> CultureChangedEvent = (k) => { };
    }
}

/*
 * An asset that stores one key and, when read, resolves it through the live localization
 * singleton. It gives null, with an error log, when there is no singleton or the key lookup fails.
 */
using UnityEngine;

namespace Localization
{
    [CreateAssetMenu(menuName = LocalizationMessages.LocalizationMenuName + "/StringLocalizator")]
    internal sealed class StringLocalizator : StringLocalizatorBase
    {
        [SerializeField]
        private string keyValue = string.Empty;

        public override string localizedString
        {
            get
            {
                if (LocalizationSystemBase.instance == null)
                {
                    Debug.LogError("StringLocalizator error: No LocalizationSystemBase ref");
                    return null;
                }
                return LocalizationSystemBase.instance.GetString(keyValue);
            }
        }
    }
}

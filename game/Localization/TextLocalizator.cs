/*
 * Keeps a UI Text showing the string for its key. Start subscribes to the singleton's
 * culture-change event and fills the text at once, and OnDestroy unsubscribes.
 */
using StandardAssets;
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    [AddComponentMenu(LocalizationMessages.LocalizationMenuName + "/TextLocalizator")]
    public sealed class TextLocalizator : MonoBehaviour
    {
        [SerializeField]
        private Text textComponent;
        [SerializeField]
        private string keyValue = string.Empty;

        private void Start()
        {
            if (LocalizationSystemBase.instance == null)
            {
                Debug.LogError("LocalizationSystem critical Error: Null LocalizationSystem instance");
                return;
            }
            LocalizationSystemBase.instance.CultureChangedEvent += OnCultureChangedEvent;
            OnCultureChangedEvent(LocalizationSystemBase.instance);
        }

        private void OnDestroy()
        {
            // The singleton may already be gone when this object is destroyed, so unsubscribing is
            // skipped in that case.
            if (LocalizationSystemBase.instance != null)
            {
                LocalizationSystemBase.instance.CultureChangedEvent -= OnCultureChangedEvent;
            }
        }

        private void OnCultureChangedEvent(LocalizationSystemBase system)
        {
            // A null lookup leaves the current text as it is instead of blanking it.
            if (system.GetString(keyValue) != null)
            {
                textComponent.text = system.GetString(keyValue);
            }
        }
    }
}

/*
 * First-launch init step that sets the game's culture from the system culture. A PlayerPrefs key
 * marks that the step has run; when the key exists, the step reports completion at once. Otherwise
 * it copies the localization system's system culture into its current culture and stores that
 * culture in the saved GameSettings. It then sets the key and reports completion.
 */
using System;
using System.Globalization;
using Localization;
using Localization.Stub;
using StandardAssets;
using StandardAssets.DataContainer;
using StandardAssets.InitSystem;
using UnityEngine;

namespace InitSystem
{
    public sealed class LocalizationInit : InitializableSystem
    {
        [SerializeField] DataConteinerBase dataContainer = default;

        const string LocalizationInitKey = "LocalizationInit";

        public override event Action<float> ProgressChangedEvent = delegate {};

        public override event Action<bool> InitCompleteEvent = delegate {};

        public override void Init()
        {
            //По Ключу определяем был ли задан реальный язык
            if (PlayerPrefs.HasKey(LocalizationInitKey))
            {
                //Инциализацию пропускаем, инфакт она уже проведена
                InitCompleteEvent(true);
                return;
            }

            GameData.GameSettings settings = dataContainer.GetComponent<GameData.GameSettings>();
            if (settings == null)
                ErrorControl.FailGame("Null Settings");

            // On a first run the stored culture is expected to still be the invariant one. Any
            // other value only logs a warning, and it is overwritten anyway.
            if (!settings.currentCulture.Equals(CultureInfo.InvariantCulture))
                Debug.LogWarning("LocalizationInit warning: Wrong LocalizationInit flag State");

            //Проставляем системный культурный код (по умолчанию может быть значине инвариантного)
            ExistComponentSingleton<LocalizationSystemBase>.instance.currentCulture = ExistComponentSingleton<LocalizationSystemBase>.instance.systemCulture;
            settings.currentCulture = ExistComponentSingleton<LocalizationSystemBase>.instance.currentCulture;


            dataContainer.SetComponent(settings);
            //На этом инициализация локализации заканчивается
            PlayerPrefs.SetInt(LocalizationInitKey,0);
            InitCompleteEvent(true);
        }
    }
}

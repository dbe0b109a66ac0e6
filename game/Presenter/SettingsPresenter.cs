/*
 * Keeps the settings screen, the sound, localization and authentication singletons and the stored
 * GameSettings in step. Start copies the stored settings into the view and the singletons, then
 * subscribes to the view's change events. Each handler re-reads GameSettings from the data
 * container, changes one value, pushes it to the view and the matching singleton, and writes it
 * back with SetComponent. Login is asynchronous: its result arrives through
 * AuthenticationCompliteEvent, and only then are the view and the stored flag updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameData;
using GameView;
using Localization;
using AudioSystem;
using SocialServices;
using StandardAssets;
using StandardAssets.Annotations;
using StandardAssets.DataContainer;
using Localization.Stub;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Class for settings presenter MVP
    /// </summary>
    [UsedImplicitly]
    public sealed class SettingsPresenter : MonoBehaviour
    {
        [SerializeField] [NotNull] private SettingsViewBase settingsView;
        [SerializeField] [NotNull] private DataConteinerBase dataContainer;
        [SerializeField] [NotNull] private AuthenticationViewBase authenticationView;
        /// <summary>
        /// Display name used for the invariant culture in the language list; serialized so it can
        /// be set per scene.
        /// </summary>
        [SerializeField] [NotNull] private string invariantCultureName = "Invariant";

        private void Start()
        {
            GameSettings gameSettings = GetGameSettings();

            // Sound and authentication are set up, and view events subscribed, only after language
            // setup reports success.
            if (LanguageInit(gameSettings) == false)
            {
                return;
            }

            SoundInit(gameSettings);
            AuthenticationInit(gameSettings);

            // Subscribed last, after the view already shows the stored values.
            settingsView.MusicChangeEvent += MusicChangeCallback;
            settingsView.EffectsChangeEvent += EffectsChangeCallback;
            settingsView.AuthenticationChangeEvent += AuthenticationChangeCallback;
            settingsView.LanguageChangedEvent += LanguageChangedCallback;
        }

        /// <summary>
        /// Raised by the authentication manager when a login begins; AuthenticationCallback hides
        /// the view again.
        /// </summary>
        private void AuthenticationStartCallback()
        {
            authenticationView.ShowAuthentication();
        }

        /// <summary>
        /// Handles every authentication outcome, including the manual logout path; the stored flag
        /// decides whether the next Start logs in automatically.
        /// </summary>
        private void AuthenticationCallback(bool state)
        {
            GameSettings gameSettings = GetGameSettings();

            authenticationView.HideAuthentication();

            gameSettings.authenticationEnable = state;
            settingsView.authenticationEnable = state;

            dataContainer.SetComponent(gameSettings);
        }

        private void AuthenticationChangeCallback()
        {
            // Toggle presses during a running login are ignored.
            if (ExistComponentSingleton<AuthenticationManagerBase>.instance.authenticationInProgres)
            {
                return;
            }

            if (ExistComponentSingleton<AuthenticationManagerBase>.instance.authenticated)
            {
                ExistComponentSingleton<AuthenticationManagerBase>.instance.LogOut();
                // Logout is recorded as finished at once, while LogIn below reports its result
                // later through AuthenticationCallback.
                AuthenticationCallback(false);
            }
            else
            {
                ExistComponentSingleton<AuthenticationManagerBase>.instance.LogIn();
            }
        }

        private void LanguageChangedCallback(int languageNum)
        {
            // Example: with three cultures, indices 0 to 2 pass, while 3 or -1 go to FailGame.
            if (languageNum < 0 ||
                languageNum >= ExistComponentSingleton<LocalizationSystemBase>.instance.avalibleCultures.Count)
            {
                ErrorControl.FailGame("Language Number is OutOfRange");
            }

            GameSettings gameSettings = GetGameSettings();

            ExistComponentSingleton<LocalizationSystemBase>.instance.currentCulture =
                ExistComponentSingleton<LocalizationSystemBase>.instance.avalibleCultures[languageNum];
            // The stored culture is read back from the localization system after the assignment.
            gameSettings.currentCulture = ExistComponentSingleton<LocalizationSystemBase>.instance.currentCulture;

            dataContainer.SetComponent(gameSettings);
        }

        private void EffectsChangeCallback()
        {
            GameSettings gameSettings = GetGameSettings();

            // The stored value is flipped first, then the view and the sound manager copy it; for
            // example, true becomes false in all three places.
            gameSettings.effectsEnable = !gameSettings.effectsEnable;
            settingsView.effectsEnable = gameSettings.effectsEnable;
            ExistComponentSingleton<SoundManager>.instance.effectsEnable = gameSettings.effectsEnable;

            dataContainer.SetComponent(gameSettings);
        }

        private void MusicChangeCallback()
        {
            GameSettings gameSettings = GetGameSettings();

            // Same toggle pattern as for effects, applied to music.
            gameSettings.musicEnable = !gameSettings.musicEnable;
            settingsView.musicEnable = gameSettings.musicEnable;
            ExistComponentSingleton<SoundManager>.instance.musicEnable = gameSettings.musicEnable;

            dataContainer.SetComponent(gameSettings);
        }

        private GameSettings GetGameSettings()
        {
            // Every handler calls this method to read a fresh settings object from the container
            // instead of keeping one.
            GameSettings gameSettings = dataContainer.GetComponent<GameSettings>();
            if (gameSettings == null)
            {
                ErrorControl.FailGame("No GameSettings Data");
            }

            return gameSettings;
        }

        /// <summary>
        /// Builds the view's language names in the same order as avalibleCultures, so the index the
        /// view reports maps straight back in LanguageChangedCallback.
        /// </summary>
        private bool LanguageInit(GameSettings settings)
        {
            // We can't get NativeName of InvarianseCulture in some platforms
            List<string> langList = (from x
                    in ExistComponentSingleton<LocalizationSystemBase>.instance.avalibleCultures
                    let name = x.Equals(System.Globalization.CultureInfo.InvariantCulture)
                        ? invariantCultureName
                        : x.NativeName
                    select name).ToList();

            settingsView.languagesList = langList;

            // Position of the stored culture, compared with Equals; -1 means the stored culture is
            // not offered.
            int num = ExistComponentSingleton<LocalizationSystemBase>.instance.avalibleCultures
                .FindIndex(x => x.Equals(settings.currentCulture));
            if (num == -1)
            {
                ErrorControl.FailGame("Wrong settings.currentCulture");
            }

            ExistComponentSingleton<LocalizationSystemBase>.instance.currentCulture = settings.currentCulture;
            settingsView.languageNum = num;

            return true;
        }

        private void SoundInit(GameSettings settings)
        {
            // Pushes the stored flags to both the view and the sound manager, so the two agree
            // with the saved settings from the start.
            settingsView.musicEnable = settings.musicEnable;
            settingsView.effectsEnable = settings.effectsEnable;
            ExistComponentSingleton<SoundManager>.instance.musicEnable = settings.musicEnable;
            ExistComponentSingleton<SoundManager>.instance.effectsEnable = settings.effectsEnable;
        }

        private void AuthenticationInit(GameSettings settings)
        {
            ExistComponentSingleton<AuthenticationManagerBase>.instance.AuthenticationCompliteEvent +=
                AuthenticationCallback;
            ExistComponentSingleton<AuthenticationManagerBase>.instance.AuthenticationStartEvent += AuthenticationStartCallback;
            // Handlers are attached before LogIn, so its start and completion events reach this
            // presenter. When login is enabled, AuthenticationCallback sets the view's flag; when
            // it is disabled, the flag is cleared here.
            if (settings.authenticationEnable)
            {
                ExistComponentSingleton<AuthenticationManagerBase>.instance.LogIn();
            }
            else
            {
                settingsView.authenticationEnable = false;
            }
        }
    }
}

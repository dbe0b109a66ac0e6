using System;
using AudioSystem;
using StandardAssets.InitSystem;
using Localization.Stub;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace InitSystem
{
    /// <summary>
    /// Last startup step: loads the game scene and starts the music once the scene is loaded.
    /// </summary>
    public sealed class CompleteInit : InitializableSystem
    {
        public override event Action<float> ProgressChangedEvent = delegate {};

        public override event Action<bool> InitCompleteEvent = delegate {};

        public override void Init()
        {
            // Subscribes before loading so the callback cannot be missed; the callback removes
            // itself, so a later scene load neither replays the track nor completes again.
            SceneManager.sceneLoaded += SceneLoadedCallback;
            SceneManager.LoadSceneAsync("GameScene");
        }

        void SceneLoadedCallback (Scene scene, LoadSceneMode mode)
        {
            SceneManager.sceneLoaded -= SceneLoadedCallback;
            ExistComponentSingleton<SoundManager>.instance.PlayTrack();
            InitCompleteEvent(true);
        }
    }
}

/*
 * Init step that reads the adsEnable flag from the stored GameSettings, copies it into the active
 * switch of the ad system singleton, and then reports completion at once with true. The shown code
 * never raises ProgressChangedEvent.
 */
using System;
using StandardAssets.DataContainer;
using StandardAssets.InitSystem;
using Localization.Stub;
using UnityEngine;

namespace InitSystem
{
    public sealed class ADSInit : InitializableSystem
    {
        [SerializeField] DataConteinerBase dataContainer = default;
        
        /// <summary>
        /// The empty delegate lets the event be raised with no subscribers.
        /// </summary>
        public override event Action<float> ProgressChangedEvent = delegate {};

        public override event Action<bool> InitCompleteEvent = delegate {};

        public override void Init()
        {
            //Update from GameSettings
            GameData.GameSettings gameSettings = dataContainer.GetComponent<GameData.GameSettings>();
            if (gameSettings == null)
            {
                StandardAssets.ErrorControl.FailGame("No GameSettings");
            }
            
            ExistComponentSingleton<Monetization.ADS.ADSystemBase>.instance.active = gameSettings.adsEnable;
            
            InitCompleteEvent(true);
        }
    }
}

/*
 * Purchase that turns ads off. When the ad system is active, it clears the ad flag in the saved
 * game settings, deactivates the ad system and writes the settings back. If ads are already off,
 * it changes nothing. EventProduct then raises PurchaseCompleteEvent either way.
 */
using StandardAssets.DataContainer;
using UnityEngine;
using StandardAssets;
using Monetization.ADS;
using GameData;
using Localization.Stub;

namespace Monetization.IAP
{
    public sealed class NoADSProduct : EventProduct
    {
        [SerializeField]
        private DataConteinerBase dataContainer;
    
        protected override void PurchaseInternal()
        {
            var gameSettings = dataContainer.GetComponent<GameSettings>();

            if(gameSettings == null)
            {
                ErrorControl.FailGame("null GameSettings");
            }

            if(ExistComponentSingleton<ADSystemBase>.instance.active)
            {
                gameSettings.adsEnable = false;
                ExistComponentSingleton<ADSystemBase>.instance.active = false;

                dataContainer.SetComponent(gameSettings);
            }
        }
    }
}

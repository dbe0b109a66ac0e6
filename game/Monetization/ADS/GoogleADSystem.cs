/*
 * Manages one AdMob interstitial: it creates and loads the ad when active, destroys it when
 * deactivated, and rebuilds it after each close. After each failed load it rebuilds the ad after a
 * delay. A reset is always ClearSingleton then InitSingleton, so every rebuild stops pending
 * coroutines and discards the old ad before a new one is loaded with the current request.
 */
using GoogleMobileAds.Api;
using StandardAssets;
using System.Collections;
using UnityEngine;

namespace Monetization.ADS
{
    /// <summary>
    /// Main VIP ADS system which use AdMob ADS
    /// </summary>
    public sealed class GoogleADSystem : ADSystemBase
    {
        InterstitialAd interstitialAd;

        /// <summary>
        /// Default delay
        /// </summary>
        const float MaxDelayTime = 300f;
        const float MinDelayTime = 0.5f;
        const float DefaultDelayTime = 10f;

        AdRequest _request = ADSDefaultSettings.request;

        /// <summary>
        /// Seconds to wait after a failed load before rebuilding; the inspector limits it to 0.5
        /// through 300, with a default of 10.
        /// </summary>
        [SerializeField]
        [Range( MinDelayTime, MaxDelayTime )]
        float absReloadDelay = DefaultDelayTime;

        #region InitAndMontainence

        protected override void InitSingleton()
        {
            // While inactive no ad object exists, so InterstitialAD must check active before it
            // touches interstitialAd.
            if( !active )
                return;

            interstitialAd = new InterstitialAd( ADSDefaultSettings.InterstitialID );

            // After a close the ad is rebuilt and loaded again, so a later InterstitialAD call can
            // find a loaded ad.
            interstitialAd.OnAdClosed += ( a, b ) => InterstitialAdReset();
            //reload if failed, freaqasy controled by admob rules
            interstitialAd.OnAdFailedToLoad += ( a, b ) => StartCoroutine( ReloadCoroutine() );

            interstitialAd.LoadAd( request );
        }

        protected override void ClearSingleton()
        {
            // Stopping coroutines first cancels any pending failed-load retry, so it cannot
            // rebuild an ad that is being cleared.
            StopAllCoroutines();

            if( interstitialAd != null )
            {
                interstitialAd.Destroy();
                interstitialAd = null;
            }
        }

        #endregion InitAndMontainence

        #region ActiveADS

        public override void InterstitialAD()
        {
            if( !active )
                return;

            // A call made before the ad has finished loading is dropped, not queued.
            if( interstitialAd.IsLoaded() )
                interstitialAd.Show();
        }

        public override void InterstitialADWChance( float chance )
        {
            if( RandomHelper.TestChance( chance ) )
                InterstitialAD();
        }

        #endregion ActiveADS

        #region PropertiesBlock

        public override AdRequest request
        {
            get
            {
                return _request;
            }
            set
            {
                // A null request is rejected with an error log, and the previous request is kept.
                if( value == null )
                {
                    Debug.LogError( ADSDefaultSettings.ConstructErrorMessage( "GoogleADSystem Error: Null request ref" ) );
                    return;
                }
                _request = value;
                if( active )
                {
                    InterstitialAdReset();
                }
            }
        }

        public override bool active
        {
            get
            {
                return _active;
            }
            set
            {
                // Assigning the current value does nothing, so setting true twice does not create
                // a second ad.
                if( value == _active )
                    return;

                _active = value;
                if( _active )
                    InitSingleton();
                else
                    ClearSingleton();
            }
        }

        #endregion PropertiesBlock

        #region Coroutines

        void InterstitialAdReset()
        {
            ClearSingleton();
            InitSingleton();
        }

        IEnumerator ReloadCoroutine()
        {
            yield return new WaitForSeconds( absReloadDelay );
            InterstitialAdReset();
        }

        #endregion Coroutines
    }
}

/*
 * Ad system that loads no real ads: when an interstitial is requested it instantiates a banner
 * prefab, and its only state is the serialized active flag.
 */
using GoogleMobileAds.Api;
using StandardAssets;
using UnityEngine.Assertions;
using UnityEngine;

namespace Monetization.ADS
{
    /// <summary>
    /// Simplest test version
    /// </summary>
    public sealed class FakeADSystem : ADSystemBase
    {
        [SerializeField]
        GameObject testADSBanner;

        #region InitAndMontainence

        protected override void InitSingleton()
        {
            // Re-applies the serialized flag through the property, which here only stores it.
            active = _active;
        }

        #endregion InitAndMontainence

        public override bool active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }



        public override void InterstitialAD()
        {
            if( active )
                Instantiate( testADSBanner );
        }

        /// <summary>
        /// The chance test is delegated to RandomHelper, and a passing test goes through the same
        /// active check as InterstitialAD.
        /// </summary>
        public override void InterstitialADWChance( float chance )
        {
            if( RandomHelper.TestChance( chance ) )
                InterstitialAD();
        }
        //Not used...Just stub
        public override AdRequest request { get; set; }
    }
}

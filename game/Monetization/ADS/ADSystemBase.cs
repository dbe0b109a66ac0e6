using GoogleMobileAds.Api;
using Localization.Stub;
using UnityEngine;
using UnityEngine.Assertions;

namespace Monetization.ADS
{
    /// <summary>
    /// Base abstract class for any ADSystem wich provide admob ADS, ads will presented as on game adblock
    /// Use MonoBehaviour component for simple init
    /// </summary>
    public abstract class ADSystemBase : ExistComponentSingleton<ADSystemBase>
    {
        /// <summary>
        /// Show it as soon as posible
        /// </summary>
        public abstract void InterstitialAD();

        /// <summary>
        /// Show with chance
        /// </summary>
        /// <param name="chance"></param>
        public abstract void InterstitialADWChance( float chance );

        /// <summary>
        /// Admob AdRequest current request
        /// </summary>
        public abstract AdRequest request { get; set; }

        /// <summary>
        /// Enable or disable ADS
        /// </summary>
        public abstract bool active { get; set; }

        /// <summary>
        /// Active switcher
        /// </summary>
        [SerializeField]
        protected bool _active = true;
    }
}

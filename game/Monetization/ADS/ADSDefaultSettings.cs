using GoogleMobileAds.Api;

namespace Monetization.ADS
{
    /// <summary>
    /// Static class for sharing error messages and default admob settings
    /// </summary>
    public static class ADSDefaultSettings
    {
        /// <summary>
        /// AdMob InterstitialAD ID
        /// </summary>
        public const string InterstitialID = "ADMOB_INTERSTITIAL_AD_UNIT_ID";

        /// <summary>
        /// For system error message
        /// </summary>
        public const string ADSErrorMessage = "ADS system error: ";

        /// <summary>
        /// Prefixes every message with ADSErrorMessage so all ad system errors share one searchable
        /// tag in the log.
        /// </summary>
        public static string ConstructErrorMessage( string message )
        {
            return ADSErrorMessage + message;
        }

        /// <summary>
        /// Default AdRequest switch by debug switch this
        /// </summary>
        public static readonly AdRequest request = new AdRequest.Builder()
                                                    .AddTestDevice("TEST_DEVICE_ID_1")
                                                    .AddTestDevice("TEST_DEVICE_ID_2")
                                                    .AddTestDevice("TEST_DEVICE_ID_3")
                                                    .Build();
    }
}

// Stand-in for AdMob (Google's ad service): a full-screen interstitial ad. It loads at once unless a
// test has set failLoads; showing it prints a line and closes it again.

using System;

namespace GoogleMobileAds.Api
{
    public sealed class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public sealed class InterstitialAd
    {
        /// <summary>
        /// False (the default): ads load. A test may set it true so that every load fails.
        /// </summary>
        public static bool failLoads;

        /// <summary>
        /// How many interstitials have been shown, for tests.
        /// </summary>
        public static int shownCount;

        private readonly string adUnitId;

        private bool loaded;

        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }

            if (failLoads)
            {
                loaded = false;
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "AdMob stand-in: interstitial " + adUnitId + " failed to load" });
                return;
            }

            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }

            UnityEngine.Debug.Log("AdMob stand-in: interstitial " + adUnitId + " shown");
            loaded = false;
            shownCount++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}

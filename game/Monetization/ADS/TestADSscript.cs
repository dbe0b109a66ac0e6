using UnityEngine;

namespace Monetization.ADS
{
    /// <summary>
    /// Simple init test ads
    /// </summary>
    public sealed class TestADSscript : MonoBehaviour
    {
        /// <summary>
        /// Simpliest looser, just close
        /// </summary>
        public void CloseAds()
        {
            // Destroys the whole banner object, undoing the Instantiate call in FakeADSystem.
            Destroy( gameObject );
        }
    }
}

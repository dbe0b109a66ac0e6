/*
 * Keeps an ad-related button visible only while the ad system is active, and hides it once the
 * linked product's purchase completes.
 */
using UnityEngine;
using Localization.Stub;
using Monetization.IAP;
using Monetization.ADS;

namespace GameView
{
    public sealed class ADSButtonView : MonoBehaviour
    {
        [SerializeField]
        private EventProduct product;
        
        private void Awake()
        {
            gameObject.SetActive(ExistComponentSingleton<ADSystemBase>.instance.active);
            
            product.PurchaseCompleteEvent += () => gameObject.SetActive(false);
        }
    }
}

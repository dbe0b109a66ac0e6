/*
 * Shows one product's price and forwards a buy request to the IAP system. The price is written at
 * Start and again when the IAP system finishes initializing, because metadata is unavailable
 * before then and the text falls back to "NA".
 */
using System;
using Monetization.IAP;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace GameView
{
    public sealed class ShopProductView : MonoBehaviour
    {
        [SerializeField]
        private InternalProduct product;
        [SerializeField]
        private IAPSystemBase IAPSystem;
        [SerializeField]
        private Text priceText;

        private void Start()
        {
            InitPriceText();

            IAPSystem.InitCompleteEvent += () => InitPriceText();
        }

        public void BuyProduct()
        {
            IAPSystem.BuyProduct(product);
        }

        private void InitPriceText()
        {
            var productMetadata = IAPSystem.GetProductMetadata(product);

            if (productMetadata != null)
            {
                // A missing price string shows as empty text rather than NA.
                priceText.text = productMetadata.localizedPriceString ?? String.Empty;
            }
            else
            {
                priceText.text = "NA";
            }
        }
    }
}

/*
 * Connects the products to Unity IAP. Awake registers every product id and type with a
 * configuration builder, keeps an id-to-product map and starts initialization. Unity IAP then
 * calls back OnInitialized or OnInitializeFailed; on failure it retries after a delay with the
 * same builder until it succeeds. The shop counts as initialized once the controller and extension
 * provider are stored, and that gates buying and metadata lookups. Completed purchases come back
 * through ProcessPurchase, which runs the matching product's OnPurchased.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace Monetization.IAP
{
    public sealed class IAPSystem : IAPSystemBase, IStoreListener
    {
        private const float MinReconnectDelay = 0.1f;

        private const float DefautReconnectDelay = 1.0f;

        private const float MaxReconnectDelay = 10.0f;

        [SerializeField]
        [Range(MinReconnectDelay, MaxReconnectDelay)]
        private float reconnectDelay = DefautReconnectDelay;
        

        private IStoreController m_StoreController;          // The Unity Purchasing system.
        private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private Dictionary<string, InternalProduct> productsDict = new Dictionary<string, InternalProduct>();
        
        private ConfigurationBuilder builder;
        
        public override event Action InitCompleteEvent = () => { };

        private void Awake()
        {
            // If both store references are already set, configuration and initialization are
            // skipped.
            if (shopInit)
            {
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var module = StandardPurchasingModule.Instance();
            builder = ConfigurationBuilder.Instance(module);

            foreach (var product in productsList)
            {
                if(product == null)
                {
                    Debug.LogError("IAPSystem error: Null Product In list");

                    // A null entry stops setup before UnityPurchasing.Initialize, so the shop
                    // never initializes.
                    return;
                }

                try
                {
                    // The map is filled before the builder, so a duplicate id throws from
                    // Dictionary.Add and is never registered; setup then stops without
                    // initializing.
                    productsDict.Add(product.id, product);

                    builder.AddProduct(product.id, product.productType);
                }
                catch (ArgumentException)
                {
                    Debug.LogError("IAPSystem error: Same Products Have same ID!");

                    return;
                }
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public override void BuyProduct(InternalProduct internalProduct)
        {
            if (!shopInit)
            {
                Debug.LogWarning("IAPSystem BuyProduct warning: Shop Not Init to Buy!");

                return;
            }

            if (internalProduct == null)
            {
                Debug.LogWarning("IAPSystem BuyProduct warning: InternalProduct is Null!");

                return;
            }

            // The store's own product list, not the local map, decides whether the product can be
            // bought.
            var product = m_StoreController.products.WithID(internalProduct.id);

            if (product == null || !product.availableToPurchase)
            {
                Debug.LogWarning("IAPSystem BuyProduct warning: Product null or Unavailable");

                return;
            }

            // Initiate purchase with the selected ID.
            m_StoreController.InitiatePurchase(product);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // Restore previously made transactions on Apple platforms.
            extensions.GetExtension<IAppleExtensions>().RestoreTransactions(RestoreTransactionsHandler);

            // Raised after shopInit has become true, so listeners such as price views can read
            // metadata.
            InitCompleteEvent();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning(error);

            // Each failure schedules another attempt, so retries continue for as long as
            // initialization keeps failing.
            StartCoroutine(ReconnectCoroutine());
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.LogWarning($"IAPSystem OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {failureReason}");
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // An id not registered in Awake makes the indexer throw KeyNotFoundException.
            var product = productsDict[args.purchasedProduct.definition.id];

            product.OnPurchased();

            // Complete tells Unity IAP the purchase is handled and need not be delivered again.
            return PurchaseProcessingResult.Complete;
        }

        public override ProductMetadata GetProductMetadata(InternalProduct internalProduct)
        {
            if (!shopInit)
            {
                Debug.LogWarning("IAPSystem GetProductMetadata warning: Shop Not Init to GetProductMetadata!");

                return null;
            }

            if (internalProduct == null)
            {
                Debug.LogWarning("IAPSystem GetProductMetadata warning: InternalProduct is Null!");

                return null;
            }

            var product = m_StoreController.products.WithID(internalProduct.id);

            if (product == null)
            {
                Debug.LogWarning("IAPSystem GetProductMetadata error: Product Not Add To List!");

                return null;
            }

            return product.metadata;
        }

        public override bool shopInit
        {
            get => m_StoreController != null && m_StoreExtensionProvider != null;
        }

        private IEnumerator ReconnectCoroutine()
        {
            yield return new WaitForSeconds(reconnectDelay);

            // Reuses the builder from Awake, so the product set is the same on every attempt.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Only logs whether the restore call succeeded; restored purchases themselves arrive
        /// through ProcessPurchase.
        /// </summary>
        private void RestoreTransactionsHandler(bool result)
        {
            Debug.Log("Transactions Restored:" + result);
        }
    }
}

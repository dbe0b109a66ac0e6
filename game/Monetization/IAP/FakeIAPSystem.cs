/*
 * Purchase system that completes purchases locally without a store. Awake checks the product list;
 * only if it holds no null entries and no duplicate ids does it mark itself initialized and raise
 * InitCompleteEvent. Otherwise it stays uninitialized and every purchase is refused.
 * Non-consumables are recorded by id in memory, so each can be bought once per instance, while
 * other products can be bought repeatedly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System;

namespace Monetization.IAP
{
    public sealed class FakeIAPSystem : IAPSystemBase
    {
        public bool initSuccess = false;

        private HashSet<string> nonConsumableSet = new HashSet<string>();
        
        [SerializeField]
        private string costString = "50$";

        public override event Action InitCompleteEvent = () => { };

        private void Awake()
        {
            //Check NUll and duplicates
            var productIdHash = new HashSet<string>();
            
            foreach(var product in productsList)
            {
                if (product == null)
                {
                    Debug.LogError("IAPSystem error: Null Product In list");

                    return;
                }

                if(!productIdHash.Add(product.id))
                {
                    Debug.LogError("FakeIAPSystem error: productsList contains Duplicates");

                    return;
                }
            }

            //Call Success
            initSuccess = true;
            InitCompleteEvent();
        }

        public override bool shopInit
        {
            get => initSuccess;
        }

        public override void BuyProduct(InternalProduct internalProduct)
        {
            if(!shopInit)
            {
                Debug.Log("FakeIAPSystem Not Init");

                return;
            }

            if(internalProduct == null)
            {
                Debug.LogError("FakeIAPSystem Error: Null internalProduct");

                return;
            }

            if(!productsList.Contains(internalProduct))
            {
                Debug.LogError("FakeIAPSystem Error: Product Not Exist");

                return;
            }

            // Try to buy Consumable
            if (internalProduct.productType != ProductType.NonConsumable)
            {
                internalProduct.OnPurchased();

                return;
            }

            //Try to buy NonConsumable
            if (nonConsumableSet.Add(internalProduct.id))
            {
                internalProduct.OnPurchased();
            }
            else
            {
                Debug.Log("FakeIAPSystem log: NonConsumable Product already Purchased");
            }
        }

        /// <summary>
        /// Returns the configured cost string as the price and the asset name as the title for any
        /// product, whether or not initialization succeeded.
        /// </summary>
        public override ProductMetadata GetProductMetadata(InternalProduct internalProduct)
        {
            return new ProductMetadata(costString, internalProduct.name, string.Empty, string.Empty, 0);
        }
    }
}

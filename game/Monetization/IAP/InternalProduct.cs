/*
 * Product asset: the id used to match store products, the store product type that decides
 * consumable handling, and OnPurchased, which purchase systems call to deliver the product.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Monetization.IAP
{
    public abstract class InternalProduct : ScriptableObject
    {
        [SerializeField]
        protected string _Id = string.Empty;

        [SerializeField]
        protected ProductType _productType;

        public string id
        {
            get => _Id;
        }

        public ProductType productType
        {
            get => _productType;
        }

        public abstract void OnPurchased();
    }
}

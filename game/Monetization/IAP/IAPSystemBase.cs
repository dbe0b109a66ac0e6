/*
 * Shared contract for purchase systems: a serialized product list that subclasses validate and
 * register, an initialized flag, buying, price metadata, and an event raised when initialization
 * completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Monetization.IAP
{
    public abstract class IAPSystemBase : MonoBehaviour
    {
        [SerializeField]
        protected List<InternalProduct> productsList = new List<InternalProduct>();
        
        public abstract bool shopInit { get; }

        public abstract void BuyProduct(InternalProduct internalProduct);

        public abstract ProductMetadata GetProductMetadata(InternalProduct internalProduct);

        public abstract event Action InitCompleteEvent;
    }
}

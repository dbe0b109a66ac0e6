/*
 * Product whose purchase runs the subclass work first and then raises PurchaseCompleteEvent.
 * OnPurchased is sealed so that order holds for every subclass.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Monetization.IAP
{
    public abstract class EventProduct : InternalProduct
    {
        public override sealed void OnPurchased()
        {
            PurchaseInternal();

            PurchaseCompleteEvent();
        }

        protected abstract void PurchaseInternal();

        public event Action PurchaseCompleteEvent = () => { };
    }
}

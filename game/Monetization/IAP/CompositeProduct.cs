/*
 * Product bundle: a purchase runs OnPurchased on each contained product in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Monetization.IAP
{
    public sealed class CompositeProduct : InternalProduct
    {
        [SerializeField]
        private List<InternalProduct> produtcList;

        public override void OnPurchased()
        {
            produtcList.ForEach(x => x.OnPurchased());
        }
    }
}

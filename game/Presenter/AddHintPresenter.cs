/*
 * In Awake, subscribes the hint view's message method to the add-hint event of every configured
 * product that implements IAddHints, so each hint grant from those products shows a message; other
 * products are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using GameView;
using Monetization.IAP;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Shows a message whenever a product adds hints.
    /// </summary>
    [UsedImplicitly]
    public sealed class AddHintPresenter : MonoBehaviour
    {
        [SerializeField] [NotNull] private AddHintViewBase addHintView;
        [SerializeField] [NotNull] private List<InternalProduct> products = new List<InternalProduct>();

        private void Awake()
        {
            foreach (var product in products.OfType<IAddHints>())
            {
                product.AddHintEvent += addHintView.AddHintMessage;
            }
        }
    }
}

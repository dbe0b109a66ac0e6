/*
 * Purchase that adds a configured number of hints, from 1 to 200, to the hint manager. It then
 * raises AddHintEvent with that count and the localizator's current string.
 */
using System;
using Hints;
using UnityEngine;
using Localization;

namespace Monetization.IAP
{
    public sealed class HintProduct : InternalProduct, IAddHints
    {
        private const uint MinHints = 1;
        
        private const uint DefaultHints = 1;
        
        private const uint MaxHints = 200;

        [SerializeField]
        [Range(MinHints, MaxHints)]
        private uint hintsCount = DefaultHints;

        [SerializeField]
        private HintManagerBase hintManager;

        [SerializeField]
        private StringLocalizatorBase localizator;

        public event Action<uint, string> AddHintEvent = (a, b) => { };

        public override void OnPurchased()
        {
            hintManager.AddHints(hintsCount);

            AddHintEvent(hintsCount, localizator.localizedString);
        }
    }
}

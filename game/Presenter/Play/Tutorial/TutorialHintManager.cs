using System;
using Hints;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Hint managers for tutorial. It will have infinite number of hints.
    /// </summary>
    [UsedImplicitly]
    public sealed class TutorialHintManager : HintManagerBase
    {
        // HintManagerBase API
        public override uint hintsCount { get { return 1; } }
        /// <summary>
        /// The events start with empty handlers, so raising them needs no null check.
        /// </summary>
        public override event Action<uint> HintsNumberChangedEvent = a => { };
        public override event Action ZeroHintsEvent = () => { };

        public override void AddHints(uint number)
        {
            Debug.LogError("TutorialHintManager error: Use Normal HintManager to Add hints");
        }

        /// <summary>
        /// Always succeeds and hintsCount stays 1, so tutorial hints never run out.
        /// </summary>
        public override bool GetHint()
        {
            return true;
        }
    }
}

/*
 * Abstract ScriptableObject contract for spending and adding hints, reading the count, and
 * announcing count changes and a request made with no hints left.
 */
using System;
using UnityEngine;

namespace Hints
{
    public abstract class HintManagerBase : ScriptableObject
    {
        public abstract bool GetHint();

        public abstract void AddHints(uint number);

        public abstract uint hintsCount { get; }

        public abstract event Action<uint> HintsNumberChangedEvent;

        public abstract event Action ZeroHintsEvent;
    }
}

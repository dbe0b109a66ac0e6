using System.Collections.Generic;
using UnityEngine;

namespace PuzzleMVP
{
    /// <summary>
    /// Puzzle model; each change is sent to IModelEvents on its own object.
    /// </summary>
    public abstract class PuzzleModelBase : MonoBehaviour
    {
        public abstract List<int> maxCombination { get; }

        public abstract List<int> operationsState { get; }

        public abstract List<bool> state { get; }

        public abstract int complexity { get; }

        public abstract void MakeMove(int number);

        public abstract void NewCombination();
    }
}

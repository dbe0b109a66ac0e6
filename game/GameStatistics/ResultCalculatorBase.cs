/*
 * Abstract ScriptableObject contract for tallying moves, hints and moves back during a play,
 * resetting the tally, and building a PlayResult from it and a given time.
 */
using UnityEngine;

namespace GameStatistics
{
    public abstract class ResultCalculatorBase : ScriptableObject
    {
        public abstract PlayResult GetResult(float time);

        public abstract void AddMove();

        public abstract void AddHint();

        public abstract void AddMoveBack();

        public abstract void ResetResult();
    }
}

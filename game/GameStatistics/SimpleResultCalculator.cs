/*
 * Counts moves in a single integer. AddMove and AddMoveBack each add one, AddHint does nothing,
 * ResetResult sets the count to zero, and GetResult pairs the count with the given time. The count
 * keeps growing across plays until ResetResult is called.
 */
using UnityEngine;

namespace GameStatistics
{
    public sealed class SimpleResultCalculator : ResultCalculatorBase
    {

        int moves;

        public override void AddHint()
        {
            
        }

        public override void AddMove()
        {
            moves++;
        }

        public override void AddMoveBack()
        {
            //Пока не учитываем использование MoveBack;
            moves++;
        }

        public override PlayResult GetResult (float time)
        {
            return new PlayResult(moves, time);
        }

        public override void ResetResult()
        {
            moves = 0;
        }
    }
}

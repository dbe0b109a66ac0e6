using System;
using UnityEngine;

namespace LogicModel
{
    [Serializable]
    public sealed class DefaultLoopMaximizer : ILoopMaximizer
    {
        /// <summary>
        /// Returns the start vector unchanged when it covers at most half of the loop.
        /// </summary>
        public override BinaryVector MaximizeVector (BinaryVector startVector, BinaryVector loopVector)
        {
            BinaryVector intersect = startVector * loopVector;

            if (intersect.power <= loopVector.power/2)
                return startVector;

            //Добавляем к Вектору все операции, помимо выбранных до тех пор, пока не достигнем 
            //половины значения базовая функции цикла;
            int found = 0;
            int iter = 0;
            // Stops at the index right after the half-th shared bit, so if half is 0 the vector of
            // length iter is empty.
            while (found != loopVector.power/2)
            {
                if (intersect[iter++] == BVComponent.one)
                    found++;
            }

            // Keeps only the shared bits from index iter onward and XORs them into the start
            // vector, which leaves half the loop set.
            intersect *= BinaryVector.OneVector(iter) + intersect;
            return intersect + startVector;
        }
    }
}

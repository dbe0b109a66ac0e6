/*
 * Abstract ScriptableObject that adjusts a vector of selected operations against one loop vector.
 */
using System;
using UnityEngine;

namespace LogicModel
{
    [Serializable]
    public abstract class ILoopMaximizer : ScriptableObject
    {
        public abstract BinaryVector MaximizeVector (BinaryVector startVector, BinaryVector loop);
    }
}

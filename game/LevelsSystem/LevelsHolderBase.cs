/*
 * Abstract ScriptableObject for a sequence of level blocks that can be indexed and counted. The
 * non-generic enumerator forwards to the generic one that subclasses supply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LevelsSystem
{
    public abstract class LevelsHolderBase : ScriptableObject, IEnumerable<LevelBlockBase>
    {
        public abstract LevelBlockBase this[int i] {get;}

        public abstract int Count {get;}

        public abstract IEnumerator<LevelBlockBase> GetEnumerator ();

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator();
        }
    }
}

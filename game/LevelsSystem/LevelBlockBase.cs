/*
 * Abstract ScriptableObject for a named group of levels that can be indexed, counted and
 * enumerated. The name is set in the inspector. The non-generic enumerator forwards to the generic
 * one that subclasses supply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LevelsSystem
{
    [Serializable]
    public abstract class LevelBlockBase : ScriptableObject, IEnumerable<Level>
    {
        public abstract Level this[int i] {get;}

        public abstract int Count {get;}

        public string blockName {get { return _name; } }

        [SerializeField]
        string _name = string.Empty;

        public abstract IEnumerator<Level> GetEnumerator ();

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator();
        }
    }
}

/*
 * Concrete level block asset: a list of Level objects edited in the inspector and exposed by
 * index, count and enumeration. An index outside the list throws ArgumentOutOfRangeException from
 * the List indexer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LevelsSystem
{
    [Serializable]
    public sealed class LevelBlock : LevelBlockBase
    {
        [SerializeField]
        List<Level> levelsList= new List<Level>();

        public override Level this[int i]
        {
            get
            {
                return levelsList[i];
            }
        }

        public override int Count
        {
            get
            {
                return levelsList.Count;
            }
        }

        public override IEnumerator<Level> GetEnumerator ()
        {
            return levelsList.GetEnumerator();
        }
    }
}

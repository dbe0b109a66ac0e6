/*
 * Concrete holder asset: a list of level blocks edited in the inspector and exposed by index,
 * count and enumeration. An out-of-range index throws from the List indexer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LevelsSystem
{
    public sealed class LevelsHolder : LevelsHolderBase
    {
        [SerializeField]
        List<LevelBlockBase> blocksList = new List<LevelBlockBase>();

        public override LevelBlockBase this[int i]
        {
            get
            {
                return blocksList[i];
            }
        }

        public override int Count
        {
            get
            {
                return blocksList.Count;
            }
        }

        public override IEnumerator<LevelBlockBase> GetEnumerator ()
        {
            return blocksList.GetEnumerator();
        }
    }
}

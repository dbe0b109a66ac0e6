/*
 * Keeps one best score per level, keyed by block number and level number, as a data component that
 * can be enumerated. AddScore and GetScore share a linear search on that pair. AddScore appends a
 * score for a new pair and replaces a stored one only when the new score is higher. GetScore
 * returns null when nothing is recorded for the pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using StandardAssets.DataContainer;
using UnityEngine;
using UnityEngine.Assertions;

namespace GameStatistics
{
    [Serializable]
    public sealed class GameProgress : IDataComponent, IEnumerable<LevelScore>
    {
        List<LevelScore> levelsScroreList = new List<LevelScore>();

        public bool AddScore (LevelScore score)
        {
            int scoreIndex = GetScoreIndex(score.blockNumber, score.levelNumber);
            if (scoreIndex == -1)
            {
                levelsScroreList.Add(score);
                return true;
            }
            
            // The comparison is strict, so an equal score is rejected with false and the stored
            // entry stays; e.g. 500 over a stored 500 is refused.
            if (!(score > levelsScroreList[scoreIndex]))
                return false;

            levelsScroreList[scoreIndex] = score;
            return true;
        }

        public LevelScore GetScore (int blockNumber, int levelNumber)
        {
            int scoreIndex = GetScoreIndex(blockNumber, levelNumber);
            if (scoreIndex == -1)
                return null;
            
            return levelsScroreList[scoreIndex];
        }
        
        IEnumerator<LevelScore> IEnumerable<LevelScore>.GetEnumerator()
        {
            return levelsScroreList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return levelsScroreList.GetEnumerator();
        }

        int GetScoreIndex (int blockNumber, int levelNumber)
        {
            return levelsScroreList.FindIndex( x => x.blockNumber == blockNumber && x.levelNumber == levelNumber );
        }
    }
}

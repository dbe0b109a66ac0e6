/*
 * Holds one level result: block number, level number, score and stars earned, all read-only and
 * set through a constructor. The parameterless constructor gives zeros and ZeroStars. The > and <
 * operators compare the score alone and ignore block, level and stars.
 */
using System;

namespace GameStatistics
{
    [Serializable]
    public sealed class LevelScore : IEquatable<LevelScore>
    {

        public LevelScore (int blockNumber, int levelNumber, int score, StarsCompleteEnum starsComplete)
        {
            _blockNumber = blockNumber;
            _levelNumber = levelNumber;
            _score = score;
            _starsComplete = starsComplete;
        }
        
        public int blockNumber { get { return _blockNumber; } }

        public int levelNumber { get { return _levelNumber; } }

        public int score { get { return _score; } }

        public StarsCompleteEnum starsComplete { get { return _starsComplete; } }

        int _blockNumber;
        int _levelNumber;
        int _score;
        StarsCompleteEnum _starsComplete;

        public LevelScore()
        {
            _blockNumber = 0;
            _levelNumber = 0;
            _score = 0;
            _starsComplete = StarsCompleteEnum.ZeroStars;
        }

        public static bool operator > (LevelScore first, LevelScore second)
        {
            return first._score > second._score;
        }

        public static bool operator < (LevelScore first, LevelScore second)
        {
            return first._score < second._score;
        }

        /// <summary>
        /// Equality checks block, level and score but not starsComplete. It reads members of other,
        /// so a null argument throws NullReferenceException.
        /// </summary>
        public bool Equals (LevelScore other)
        {
            return blockNumber == other.blockNumber && levelNumber == other.levelNumber && score == other.score;
        }
    }
}

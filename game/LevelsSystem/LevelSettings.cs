/*
 * Per-level scoring limits: the top score, and the time and move count up to which the linear
 * calculator keeps a full share of that score. Inspector ranges bound them to 2 to 64 moves, 10 to
 * 1200 for time, and 10000 to 9000000 points.
 */
using System;
using UnityEngine;

namespace LevelsSystem
{
    [Serializable]
    public sealed class LevelSettings
    {
        public LevelSettings (int maxScore, float maxScoreTime, int maxScoreMoves)
        {
            _maxScore = maxScore;
            _maxScoreTime = maxScoreTime;
            _maxScoreMoves = maxScoreMoves;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this constructor replaces the
        /// defaults of 20 and 10000 with zero for all three values. Zero is below each inspector
        /// minimum.
        /// </summary>
        public LevelSettings ()
        {
            _maxScore = 0;
            _maxScoreTime = 0;
            _maxScoreMoves = 0;

        }

        public const int MinMoves = 2;
        public const int MaxMoves = 64;

        public int maxScore          {get { return _maxScore; } }
        public float maxScoreTime    {get { return _maxScoreTime; } }
        public int maxScoreMoves     {get { return _maxScoreMoves; } }

        [SerializeField, Range(MinMoves, MaxMoves)] 
        int _maxScoreMoves;

        public const int MinTime = 10;
        public const int MaxTime = 1200;
        public const int DefaultTime = 20;

        [SerializeField, Range(MinTime, MaxTime)] 
        float _maxScoreTime = DefaultTime;

        public const int MinMaxScore = 10000;
        public const int MaxMaxScore = 9000000;

        [SerializeField, Range(MinMaxScore, MaxMaxScore)] 
        int _maxScore = MinMaxScore;
    }
}

using LevelsSystem;
using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace GameStatistics
{
    /// <summary>
    /// Splits maxScore between a moves part (baseKoef) and a time part (the rest), then cuts each
    /// part for every unit past its limit.
    /// </summary>
    public sealed class LinearCalculator : ScoreCalculatorBase
    {
        const float MaxBaseKoef         = 1.0f;
        const float MinBaseKoef         = 0.0f;
        const float StandartBaseKoef    = 0.5f;
        
        const float MaxFallKoef         = 1.0f;
        const float MinFallKoef         = 0.01f;
        const float StandartFallKoef    = 0.5f;

        [SerializeField, Range(MinBaseKoef, MaxBaseKoef)]
        float baseKoef = StandartBaseKoef;

        [SerializeField, Range(MinBaseKoef, MaxBaseKoef)]
        float starsScoreKoef = StandartBaseKoef;

        [SerializeField, Range(MinFallKoef, MaxFallKoef)]
        float fallKoef = StandartFallKoef;

        public override LevelScore CalculateScore(LevelInfo levelInfo, PlayResult result)
        {
            // Arrange
            LevelSettings settings = levelInfo.level.settings;

            //Calculate Score for Moves
            int movesScore = (int)(settings.maxScore * baseKoef);
            // With maxScore 10000 and baseKoef 0.5 the moves part is 5000; 2 moves over the limit
            // with fallKoef 0.5 removes 5000, leaving 0.
            movesScore = ScoreReduce(movesScore, result.movesMade, settings.maxScoreMoves);
            
            //Calculate Score for Time
            int timeScore = (int)(settings.maxScore * (1.0f - baseKoef));
            timeScore = ScoreReduce(timeScore, result.time, settings.maxScoreTime);

            //Calculate resultin Score
            int resultScore = timeScore + movesScore;
            // Each part is floored at zero in ScoreReduce, so the total is never below zero.
            if (resultScore < 0)
                resultScore = 0;

            //Calculate complete states
            StarsCompleteEnum complete = resultScore >= settings.maxScore * starsScoreKoef ? StarsCompleteEnum.OneStar : StarsCompleteEnum.ZeroStars;
            // Only OneStar or ZeroStars are produced here, and a star needs at least
            // starsScoreKoef times maxScore.
            return new LevelScore(levelInfo.blockNumber, levelInfo.levelNumber, resultScore, complete);
        }

        /// <summary>
        /// Leaves the score as is while currentPoints is at or under maxPoints; the cut is rounded
        /// toward zero and takes the score no lower than zero.
        /// </summary>
        int ScoreReduce (int score, float currentPoints, float maxPoints)
        {
            if (currentPoints > maxPoints)
                score = Math.Max(0, score - (int)(score * fallKoef * (currentPoints - maxPoints)));

            return score;
        }
    }
}

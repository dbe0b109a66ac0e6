/*
 * Scores a finished level from the moves made and the time taken. Each is mapped to a factor
 * between 0 and 1, and the two are blended into a share of the level's maximum score, with a floor
 * and star thresholds. The thresholds for both inputs are derived from the level's maxScoreMoves;
 * the time thresholds are further scaled by timeComplexityCoef.
 */
using LevelsSystem;
using UnityEngine;

namespace GameStatistics
{
    public sealed class ComplexCalculator : ScoreCalculatorBase
    {
        private const float defaultDevisionCoef = 0.5f;
        private const float defaultStarDevisionCoef = 0.7f;

        private const float defaultMinimumScoreCoef = 0.1f;
        private const float MinFirstPointCoef = 1.0f;
        private const float DefaultFirstPoint = 1.1f;
        private const float MaxFirstPointCoef = 4.0f;

        private const float MinSecondPointCoef = 1.1f;
        private const float DefaultSecondPoint = 1.3f;
        private const float MaxSecondPointCoef = 5.0f;

        private const float MinTimeComplexityCoef = 1.1f;
        private const float DefaultTimeComplexityPoint = 1.3f;
        private const float MaxTimeComplexityCoef = 5.0f;

        /// <summary>
        /// Weight of the moves factor; the time factor gets the rest.
        /// </summary>
        [Range(0, 1)]
        [SerializeField]
        private float scoreDevisionCoef = defaultDevisionCoef;

        [Range(0, 1)]
        [SerializeField]
        private float starDevisionCoef = defaultStarDevisionCoef;

        [Range(0, 1)]
        [SerializeField]
        private float minimumScoreCoef = defaultMinimumScoreCoef;

        [SerializeField]
        [Range(MinFirstPointCoef, MaxFirstPointCoef)]
        private float timeFirstPointCoef = DefaultFirstPoint;

        [SerializeField]
        [Range(MinFirstPointCoef, MaxFirstPointCoef)]
        private float movesFirstPointCoef = DefaultFirstPoint;

        [SerializeField]
        [Range(MinSecondPointCoef, MaxSecondPointCoef)]
        private float timeSecondPointCoef = DefaultSecondPoint;

        [SerializeField]
        [Range(MinSecondPointCoef, MaxSecondPointCoef)]
        private float movesSecondPointCoef = DefaultSecondPoint;
        
        [SerializeField]
        [Range(MinTimeComplexityCoef, MaxTimeComplexityCoef)]
        private float timeComplexityCoef = DefaultTimeComplexityPoint;

        /// <summary>
        /// Example with maxScore 100, maxScoreMoves 10 and the defaults: the moves points are 11
        /// and 13, so 12 moves gives 0.5. The time points are 14.3 and 16.9, so a time of 10 gives
        /// 1. The score is 100 × (0.5 × 0.5 + 0.5 × 1) = 75, above the star line of 70 but below
        /// 100, so OneStar.
        /// </summary>
        public override LevelScore CalculateScore(LevelInfo levelInfo, PlayResult result)
        {
            LevelSettings levelSettings = levelInfo.level.settings;

            var movesPoint1 = levelSettings.maxScoreMoves * movesFirstPointCoef;
            var movesPoint2 = levelSettings.maxScoreMoves * movesSecondPointCoef;

            var moveFinalCoef = CalculateScoreInternal(result.movesMade, movesPoint1, movesPoint2);

            var timePoint1 = levelSettings.maxScoreMoves * timeComplexityCoef * timeFirstPointCoef;
            var timePoint2 = levelSettings.maxScoreMoves * timeComplexityCoef * timeSecondPointCoef;

            var timeFinalCoef = CalculateScoreInternal(result.time, timePoint1, timePoint2);
            
            var resultScore = levelSettings.maxScore * (scoreDevisionCoef * moveFinalCoef + (1 - scoreDevisionCoef) * timeFinalCoef);
            var minimumScore = levelSettings.maxScore * minimumScoreCoef;
            
            // Clamps to the floor, 10 out of 100 with the defaults, so even a finish where both
            // factors are 0 gets that much.
            resultScore = resultScore < minimumScore ? minimumScore : resultScore;

            var starsType = StarsCompleteEnum.ZeroStars;

            if(resultScore >= levelSettings.maxScore * starDevisionCoef)
            {
                // TwoStars needs the float score to equal maxScore exactly, as when both weighted
                // factors are 1.
                starsType = resultScore == levelSettings.maxScore ? StarsCompleteEnum.TwoStars : StarsCompleteEnum.OneStar;
            }

            return new LevelScore(
                levelInfo.blockNumber,
                levelInfo.levelNumber,
                (int)resultScore,
                starsType);
        }

        /// <summary>
        /// Piecewise factor: 1 at or below firstPoint, falling linearly to 0 at secondPoint, and 0
        /// beyond it. If secondPoint is not above firstPoint, the middle branch cannot run, so
        /// there is no division by zero.
        /// </summary>
        private static float CalculateScoreInternal(float result, float firstPoint, float secondPoint)
        {
            var resultCoef = 0.0f;

            if(result <= firstPoint)
            {
                resultCoef = 1;
            }
            else if (result < secondPoint)
            {
                resultCoef = (secondPoint - result) / (secondPoint - firstPoint);
            }

            return resultCoef;
        }
    }
}

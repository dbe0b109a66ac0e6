using System.Reflection;
using GameStatistics;
using LevelsSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ScoringTests
    {
        // Complex defaults: moves points 10 * 1.1 = 11 and 10 * 1.3 = 13; time points (from
        // maxScoreMoves, not maxScoreTime) 10 * 1.3 * 1.1 = 14.3 and 10 * 1.3 * 1.3 = 16.9.
        static LevelInfo Level(int maxScore, float maxScoreTime, int maxScoreMoves)
        {
            Level level = new GameObject("level").AddComponent<Level>();
            typeof(Level).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(level, new LevelSettings(maxScore, maxScoreTime, maxScoreMoves));
            return new LevelInfo(0, 0, level);
        }

        static LevelScore Complex(int moves, float time)
        {
            return ScriptableObject.CreateInstance<ComplexCalculator>()
                .CalculateScore(Level(10000, 1000f, 10), new PlayResult(moves, time));
        }

        static LevelScore Linear(int moves, float time)
        {
            return ScriptableObject.CreateInstance<LinearCalculator>()
                .CalculateScore(Level(10000, 20f, 10), new PlayResult(moves, time));
        }

        [Fact]
        public void ComplexFullScoreWithinFirstPointsGivesTwoStars()
        {
            LevelScore score = Complex(11, 14f);

            Assert.Equal(10000, score.score);
            Assert.Equal(StarsCompleteEnum.TwoStars, score.starsComplete);
        }

        [Theory]
        [InlineData(12, 0f, 7500)]
        [InlineData(0, 14.56f, 9500)]
        public void ComplexPartFallsLinearlyBetweenPointsToOneStar(int moves, float time, int expected)
        {
            LevelScore score = Complex(moves, time);

            Assert.InRange(score.score, expected - 1, expected + 1);
            Assert.Equal(StarsCompleteEnum.OneStar, score.starsComplete);
        }

        [Theory]
        [InlineData(14, 0f)]
        [InlineData(0, 17f)]
        public void ComplexPartPastSecondPointIsLostToZeroStars(int moves, float time)
        {
            LevelScore score = Complex(moves, time);

            Assert.InRange(score.score, 4999, 5000);
            Assert.Equal(StarsCompleteEnum.ZeroStars, score.starsComplete);
        }

        [Fact]
        public void ComplexScoreIsFlooredAtMinimum()
        {
            LevelScore score = Complex(100, 100f);

            Assert.Equal(1000, score.score);
            Assert.Equal(StarsCompleteEnum.ZeroStars, score.starsComplete);
        }

        [Fact]
        public void LinearWithinLimitsKeepsMaxScoreWithOneStar()
        {
            LevelScore score = Linear(10, 20f);

            Assert.Equal(10000, score.score);
            Assert.Equal(StarsCompleteEnum.OneStar, score.starsComplete);
        }

        [Fact]
        public void LinearUnitOverLimitCutsHalfOfPartAndHalfScoreKeepsStar()
        {
            LevelScore score = Linear(11, 21f);

            Assert.Equal(5000, score.score);
            Assert.Equal(StarsCompleteEnum.OneStar, score.starsComplete);
        }

        [Fact]
        public void LinearBelowHalfScoreGivesZeroStars()
        {
            LevelScore score = Linear(12, 21f);

            Assert.Equal(2500, score.score);
            Assert.Equal(StarsCompleteEnum.ZeroStars, score.starsComplete);
        }

        [Fact]
        public void LinearScoreIsFlooredAtZero()
        {
            Assert.Equal(0, Linear(14, 24f).score);
            Assert.Equal(5000, Linear(14, 20f).score);
        }

        [Fact]
        public void SimpleResultCountsMovesAndUndoButNotHints()
        {
            SimpleResultCalculator calculator = ScriptableObject.CreateInstance<SimpleResultCalculator>();
            calculator.AddMove();
            calculator.AddMoveBack();
            calculator.AddHint();

            PlayResult result = calculator.GetResult(5f);

            Assert.Equal(2, result.movesMade);
            Assert.Equal(5f, result.time);

            calculator.ResetResult();
            Assert.Equal(0, calculator.GetResult(5f).movesMade);
        }
    }
}

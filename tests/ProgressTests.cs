using GameStatistics;
using Xunit;

namespace Tests
{
    public class ProgressTests
    {
        static LevelScore Score(int block, int level, int score)
        {
            return new LevelScore(block, level, score, StarsCompleteEnum.OneStar);
        }

        [Fact]
        public void FirstScoreIsAdded()
        {
            GameProgress progress = new GameProgress();
            LevelScore score = Score(0, 0, 100);

            Assert.True(progress.AddScore(score));
            Assert.Same(score, progress.GetScore(0, 0));
        }

        [Fact]
        public void StrictlyBetterScoreReplaces()
        {
            GameProgress progress = new GameProgress();
            progress.AddScore(Score(0, 0, 100));
            LevelScore better = Score(0, 0, 101);

            Assert.True(progress.AddScore(better));
            Assert.Same(better, progress.GetScore(0, 0));
        }

        [Theory]
        [InlineData(100)]
        [InlineData(99)]
        public void EqualOrWorseScoreIsRejected(int newScore)
        {
            GameProgress progress = new GameProgress();
            LevelScore first = Score(0, 0, 100);
            progress.AddScore(first);

            Assert.False(progress.AddScore(Score(0, 0, newScore)));
            Assert.Same(first, progress.GetScore(0, 0));
        }

        [Fact]
        public void ScoresAreKeptPerBlockAndLevel()
        {
            GameProgress progress = new GameProgress();
            progress.AddScore(Score(0, 1, 100));

            Assert.True(progress.AddScore(Score(1, 0, 50)));
            Assert.Equal(100, progress.GetScore(0, 1).score);
            Assert.Equal(50, progress.GetScore(1, 0).score);
            Assert.Null(progress.GetScore(1, 1));
        }
    }
}

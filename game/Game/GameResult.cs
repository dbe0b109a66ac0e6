/*
 * Immutable bundle handed to level-complete listeners: whether the score beat the stored best, the
 * raw play result, the new and previous level scores, and the progress object after the update.
 */
using GameStatistics;

namespace Game
{
    public struct GameResult
    {
        public readonly bool newBest;

        public readonly PlayResult playResult;

        public readonly LevelScore newScore;

        public readonly LevelScore oldScore;

        public readonly GameProgress progress;

        public GameResult(bool newBest, PlayResult playResult, LevelScore newScore, LevelScore oldScore, GameProgress progress)
        {
            this.newBest = newBest;
            this.playResult = playResult;
            this.newScore = newScore;
            this.oldScore = oldScore;
            this.progress = progress;
        }
    }
}

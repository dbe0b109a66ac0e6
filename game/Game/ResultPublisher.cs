/*
 * Turns a finished play into a stored score. It reads the level's previous score from the saved
 * game progress and computes a new one. The progress then decides whether the new score is a best,
 * and only in that case is the progress written back.
 */
using StandardAssets.DataContainer;
using UnityEngine;
using StandardAssets;
using GameStatistics;

namespace Game
{
    public sealed class ResultPublisher : ResultPublisherBase
    {
        [SerializeField]
        private DataConteinerBase dataContainer;

        [SerializeField]
        private ScoreCalculatorBase scoreCalculator;

        public override GameResult PublishResult(LevelsSystem.LevelInfo info, PlayResult result)
        {
            if (info == null)
            {
                ErrorControl.FailGame("LevelInfo == null");
            }

            var gameProgress = dataContainer.GetComponent<GameProgress>();

            if (gameProgress == null)
            {
                ErrorControl.FailGame("GameProgress == null");
            }

            var oldScore = gameProgress.GetScore(info.blockNumber, info.levelNumber);
            var newScore =  scoreCalculator.CalculateScore(info, result);

            // AddScore's boolean is both the new-best flag returned to listeners and the trigger
            // for saving.
            var newBest = gameProgress.AddScore(newScore);
            
            if(newBest)
            {
                dataContainer.SetComponent(gameProgress);
            }

            return new GameResult(newBest, result, newScore, oldScore, gameProgress);
        }
    }
}

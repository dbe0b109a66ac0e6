using Game;
using GameView;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Presenter of the end of level view: shows the result and goes on to the next level.
    /// </summary>
    [UsedImplicitly]
    public sealed class EndGamePresenter : StopPlayPresenterBase<EndGameViewBase>
    {
        [SerializeField] [NotNull] private LevelsSystem.LevelManagerBase levelManager;

        protected override void InitInternal()
        {
            gameManager.LevelCompleteEvent += LevelCompleteHandler;
            stopPlayView.NextLevelEvent += () =>
            {
                stopPlayView.HideView();
                gameManager.NextLevel();
            };
        }

        private void LevelCompleteHandler(GameResult result)
        {
            stopPlayView.ShowScore(result.newScore, result.playResult, result.newBest);
            stopPlayView.nextLevelAvalible = levelManager.nextLevelInfo != null;
            stopPlayView.ShowView();
        }
    }
}

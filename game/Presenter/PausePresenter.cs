using GameView;
using StandardAssets.Annotations;

namespace Presenter
{
    /// <summary>
    /// Presenter of the pause view: shown when the game pauses, hidden on resume.
    /// </summary>
    [UsedImplicitly]
    public sealed class PausePresenter : StopPlayPresenterBase<PauseViewBase>
    {
        protected override void InitInternal()
        {
            gameManager.PauseGameEvent += stopPlayView.ShowView;
            // Play resumes in the base once the view is hidden.
            stopPlayView.ResumeGameEvent += stopPlayView.HideView;
        }
    }
}

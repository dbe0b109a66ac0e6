using GameView;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// What a tutorial state may reach of the presenter it guides.
    /// </summary>
    public interface ITutorialProxy
    {
        TutorialStateBase tutorialState { get; set; }

        PlayPresenterBase playPresenter { get; }

        TutorialViewBase tutorialView { get; }

        IPlayViewEvents iPlayViewEvents { get; }
    }
}

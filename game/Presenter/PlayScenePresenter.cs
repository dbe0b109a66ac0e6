/*
 * Wires the play scene together. The view's hint counter follows the hint manager, and view input
 * is enabled when play starts and disabled on pause, hint offer and puzzle completion. The
 * presenter of each loaded level receives the shared timer and motion input, then becomes the
 * view's presenter.
 */
using GameView;
using Presenter.Play;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Presenter class for play scene.
    /// </summary>
    [UsedImplicitly]
    public sealed class PlayScenePresenter : MonoBehaviour
    {
        [SerializeField] [NotNull] private LevelsSystem.LevelManagerBase levelManager;
        [SerializeField] [NotNull] private StandardAssets.MotionInput.DiscreteMotionBase motion;
        [SerializeField] [NotNull] private StandardAssets.TimeAssets.TickTimerBase playTimer;
        [SerializeField] [NotNull] private PlayViewBase playView;
        [SerializeField] [NotNull] private Hints.HintManagerBase hintManager;
        [SerializeField] [NotNull] private Game.GameManagerBase gameManager;

        private void Awake()
        {
            levelManager.LevelLoadedEvent += LevelLoadedHandler;

            // Set once before subscribing, so the view shows the current count and not only later
            // changes.
            playView.hintsCount = hintManager.hintsCount;
            hintManager.HintsNumberChangedEvent += x => { playView.hintsCount = x; };

            gameManager.StartPlayEvent += () => { playView.viewInputEnable = true; };
            gameManager.PauseGameEvent += InputDisableHandler;
            gameManager.HintOfferEvent += InputDisableHandler;

            // Pause button presses go straight to the game manager.
            playView.PauseEvent += gameManager.PauseGame;
        }

        private void LevelLoadedHandler(LevelsSystem.LevelInfo info)
        {
            // The loaded level object must carry both a PlayPresenterBase and an
            // IPlayPresenterEvents component.
            PlayPresenterBase levelPresenter = info.level.GetComponent<PlayPresenterBase>();

            levelPresenter.playTimer = playTimer;
            // Puzzle completion on each loaded level disables view input until the next
            // StartPlayEvent enables it.
            levelPresenter.PuzzleCompleteEvent += InputDisableHandler;

            info.level.GetComponent<IPlayPresenterEvents>().motion = motion;

            playView.playPresenter = levelPresenter;
        }

        private void InputDisableHandler()
        {
            playView.viewInputEnable = false;
        }
    }
}

/*
 * Base for menus shown while play is stopped. Restart and return-to-menu both hide the view and
 * call the game manager. When the view reports it is hidden, play resumes through StartPlay unless
 * the return-to-menu action has set returnToMenu, which the hide handler then clears. Subclasses
 * add their own wiring in InitInternal.
 */
using GameView;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter
{
    /// <summary>
    /// Base presenter for menu showen during play session.
    /// </summary>
    public abstract class StopPlayPresenterBase<T> : MonoBehaviour
        where T : StopPlayViewBase
    {
        [SerializeField] [NotNull] protected T stopPlayView;
        [SerializeField] [NotNull] protected Game.GameManagerBase gameManager;

        /// <summary>
        /// Set only by the return-to-menu action and cleared by the next hidden-view notification.
        /// </summary>
        private bool returnToMenu;

        private void Awake()
        {
            stopPlayView.RestartGameEvent += () => { stopPlayView.HideView(); gameManager.RestartGame(); };
            stopPlayView.ReturnToMenuEvent += () =>
            {
                stopPlayView.HideView();
                gameManager.ReturnToMenu();
                returnToMenu = true;
            };
            stopPlayView.ViewHidedEvent += ViewHidedHandler;
            // Called after the base subscriptions are in place.
            InitInternal();
        }

        private void ViewHidedHandler()
        {
            if (returnToMenu == false)
            {
                gameManager.StartPlay();
            }
            else
            {
                returnToMenu = false;
            }
        }

        protected abstract void InitInternal();
    }
}

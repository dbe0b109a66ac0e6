using System;

namespace GameView
{
    /// <summary>
    /// View which can be shown and hidden.
    /// </summary>
    public interface IShowHideView
    {
        void ShowView();

        void HideView();

        event Action ViewShownEvent;

        /// <summary>
        /// StopPlayPresenterBase uses this to decide between resuming play and staying in the menu.
        /// </summary>
        event Action ViewHidedEvent;
    }
}

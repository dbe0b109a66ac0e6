/*
 * Paused state that allows a return to the menu, resuming play, or restarting through the preview
 * state, whose entry resets the timer.
 */
using UnityEngine;

namespace Game
{
    public class PauseState : GameStateBase
    {
        [SerializeField]
        private GameStateBase playState;

        /// <summary>
        /// Protected so EndGameState can reuse its StartGame to load the next level.
        /// </summary>
        [SerializeField]
        protected GameStateBase menuState;

        [SerializeField]
        private GameStateBase levelPreviewState;

        public override GameStateBase ReturnToMenu(GameManagerData data)
        {
            return menuState;
        }

        public override GameStateBase StartPlay(GameManagerData data)
        {
            return playState;
        }

        public override GameStateBase RestartGame(GameManagerData data)
        {
            return levelPreviewState;
        }
    }
}

/*
 * The timer runs and discrete-motion input is enabled only between this state's enter and exit
 * hooks. So every path out of play (pause, completion, hint offer or app backgrounding) stops
 * both.
 */
using UnityEngine;
using StandardAssets.MotionInput;

namespace Game
{
    public sealed class PlayState : GameStateBase
    {
        [SerializeField]
        private GameStateBase pauseState;

        [SerializeField]
        private GameStateBase endGameState;

        [SerializeField]
        private GameStateBase hintOfferState;

        public override GameStateBase PauseGame(GameManagerData data)
        {
            return pauseState;
        }

        public override void OnEnter(GameManagerData data)
        {
            data.timer.StartTimer();
            data.discreteMotion.enabled = true;
        }

        public override void OnExite(GameManagerData data)
        {
            data.timer.StopTimer();
            data.discreteMotion.enabled = false;
        }

        public override GameStateBase LevelComplete(GameManagerData data)
        {
            return endGameState;
        }

        public override GameStateBase HintOffer(GameManagerData data)
        {
            return hintOfferState;
        }

        /// <summary>
        /// Going to the background while playing moves to the pause state, which lets the manager
        /// raise its pause event.
        /// </summary>
        public override GameStateBase ApplicationPaused(GameManagerData data)
        {
            return pauseState;
        }
    }
}

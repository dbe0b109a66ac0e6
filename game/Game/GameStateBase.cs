/*
 * Base for the state assets of the game's state machine. Every transition returns the next state.
 * By default it reports a wrong transition through ErrorControl.FailGame and returns null, which
 * the manager treats as staying put. Subclasses override only the transitions they allow. OnEnter
 * and OnExite are empty hooks the manager calls on each real change.
 */
using UnityEngine;
using StandardAssets;

namespace Game
{
    public abstract class GameStateBase : ScriptableObject
    {
        public virtual void OnEnter(GameManagerData data) {}

        public virtual void OnExite(GameManagerData data) {}

        public virtual GameStateBase StartGame(GameManagerData data, int blockNumber, int levelNumber) 
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase PauseGame(GameManagerData data) 
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase RestartGame(GameManagerData data) 
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase ReturnToMenu(GameManagerData data)
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase LoadNextLevel(GameManagerData data)
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase LevelComplete(GameManagerData data)
        {
            WrongTransitionError();
            
            return null;
        }

        public virtual GameStateBase HintOffer(GameManagerData data)
        {
            WrongTransitionError();
            
            return null;
        }

        /// <summary>
        /// Unlike the other transitions, going to the background is not an error; the default null
        /// means the state ignores it.
        /// </summary>
        public virtual GameStateBase ApplicationPaused(GameManagerData data)
        {
            return null;
        }

        public virtual GameStateBase StartPlay(GameManagerData data) 
        {
            WrongTransitionError();
            
            return null;
        }

        /// <summary>
        /// Shared by every rejected transition, including subclass overrides that forbid a move.
        /// </summary>
        protected void WrongTransitionError()
        {
            ErrorControl.FailGame("Wrong Transition");
        }
    }
}

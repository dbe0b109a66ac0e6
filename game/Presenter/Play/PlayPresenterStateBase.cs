/*
 * Supplies default behaviour for play presenter states, which are held as ScriptableObject assets.
 * Each request method receives the PlayPresenter and returns whether the request was accepted. A
 * state overrides only the requests it allows, usually by assigning another state to
 * presenter.state. Requests a state does not override are refused without changing state.
 */
using StandardAssets;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// Base class for all play presenter states.
    /// </summary>
    public abstract class PlayPresenterStateBase : ScriptableObject
    {
        public virtual bool MakeMove(PlayPresenter presenter)
        {
            return false;
        }

        public virtual bool NewCombination(PlayPresenter presenter)
        {
            return false;
        }

        public virtual HintResultEnum ShowHint(PlayPresenter presenter)
        {
            return HintResultEnum.HintBusy;
        }

        public virtual bool UndoMove(PlayPresenter presenter)
        {
            return false;
        }

        /// <summary>
        /// Move and puzzle notifications are reported through ErrorControl.FailGame unless a state
        /// overrides them.
        /// </summary>
        public virtual void MoveMade(PlayPresenter presenter)
        {
            ErrorControl.FailGame("MoveMade in Wrong State");
        }

        public virtual bool PuzzleComplete(PlayPresenter presenter)
        {
            ErrorControl.FailGame("PuzzleComplete in Wrong State");
            return false;
        }
    }
}

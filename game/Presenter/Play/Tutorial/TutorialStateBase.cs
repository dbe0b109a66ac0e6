/*
 * Base tutorial step. Each subclass must handle entering the state and new combinations. By
 * default, vertex pushes, undo and move notifications are ignored and hint requests report
 * HintBusy, so nothing reaches the wrapped presenter unless a state passes it on.
 */
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Base class for all tutorial states
    /// </summary>
    public abstract class TutorialStateBase : ScriptableObject
    {
        public abstract void TransitionIn(ITutorialProxy proxy);

        public abstract void NewCombination(ITutorialProxy proxy);

        public virtual void VertexPush(ITutorialProxy proxy, int vertexNum)
        {
        }

        public virtual void UndoMove(ITutorialProxy proxy)
        {
        }

        public virtual HintResultEnum ShowHint(ITutorialProxy proxy)
        {
            return HintResultEnum.HintBusy;
        }

        public virtual void MoveMade(ITutorialProxy proxy)
        {
        }
    }
}

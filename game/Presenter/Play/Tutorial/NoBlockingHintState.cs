/*
 * Tutorial step that highlights the hint button but keeps normal play open. Hints, undo and vertex
 * pushes all go straight to the wrapped presenter. No method here assigns a new tutorial state,
 * and MoveMade keeps the base default.
 */
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// State for hint state, but which will continue make a move.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/NoBlockingHintState", order = 52)]
    [UsedImplicitly]
    public sealed class NoBlockingHintState : TutorialStateBase
    {
        public override void NewCombination(ITutorialProxy proxy)
        {
            // Unlike most other steps, a new combination does not restart the tutorial from its
            // first state.
            proxy.playPresenter.NewCombination();
        }

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.undoMoveHighlight = false;
            proxy.tutorialView.hintHighlight = true;
        }

        public override HintResultEnum ShowHint(ITutorialProxy proxy)
        {
            HintResultEnum hintResult = proxy.playPresenter.ShowHint();

            if (hintResult == HintResultEnum.HintFailed)
            {
                // A failed hint is logged but still returned to the caller unchanged.
                Debug.LogError("Tutorial HintState Critical Error: Hint failed result!");
            }

            return hintResult;
        }

        public override void UndoMove(ITutorialProxy proxy)
        {
            proxy.playPresenter.UndoMove();
        }

        public override void VertexPush(ITutorialProxy proxy, int vertexNum)
        {
            proxy.iPlayViewEvents.VertexPush(vertexNum);
        }
    }
}

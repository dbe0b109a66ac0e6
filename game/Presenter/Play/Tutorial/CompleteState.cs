/*
 * Last tutorial step, which shows its localized message with both highlights off. Vertex pushes,
 * undo and hints go through to the wrapped presenter unchanged. A request for a new combination
 * restarts the tutorial from the first state before the presenter builds the combination.
 */
using Localization;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Final tutorial state, when tutorial guide is complete.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/CompleteState", order = 53)]
    [UsedImplicitly]
    public sealed class CompleteState : TutorialStateBase
    {
        [SerializeField] [NotNull] private StringLocalizatorBase stringLocalizer;

        [SerializeField] [NotNull] private TutorialStateBase firstState;

        public override void NewCombination(ITutorialProxy proxy)
        {
            // The state is switched before the presenter call, so firstState's TransitionIn
            // updates the view first, and any MoveMade routed through the decorator during
            // NewCombination reaches firstState.
            proxy.tutorialState = firstState;
            proxy.playPresenter.NewCombination();
        }

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.messageText = stringLocalizer.localizedString;
            proxy.tutorialView.hintHighlight = false;
            proxy.tutorialView.undoMoveHighlight = false;
        }

        public override void VertexPush(ITutorialProxy proxy, int vertexNum)
        {
            // Vertex pushes pass straight to the inner view events, unlike MakeMoveState, which
            // filters them.
            proxy.iPlayViewEvents.VertexPush(vertexNum);
        }

        public override void UndoMove(ITutorialProxy proxy)
        {
            proxy.playPresenter.UndoMove();
        }

        public override HintResultEnum ShowHint(ITutorialProxy proxy)
        {
            return proxy.playPresenter.ShowHint();
        }
    }
}

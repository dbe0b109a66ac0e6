/*
 * Tutorial step that passes hints and vertex pushes through to the wrapped presenter and advances
 * after move notifications. The first MoveMade after entering the step, or after a new
 * combination, only sets initComplete, and the second one assigns the next state.
 */
using GameView;
using Localization;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Tutorial state for making one move.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/OneMoveState", order = 56)]
    [UsedImplicitly]
    public sealed class OneMoveState : TutorialStateBase
    {
        [SerializeField] [NotNull] private StringLocalizatorBase stringLocalizer;

        [SerializeField] [NotNull] private TutorialStateBase nextState;

        /// <summary>
        /// Cleared by TransitionIn and NewCombination; records whether one MoveMade has already
        /// been seen.
        /// </summary>
        private bool initComplete;

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.messageText = stringLocalizer.localizedString;
            proxy.tutorialView.hintHighlight = false;
            proxy.tutorialView.undoMoveHighlight = false;
            this.initComplete = false;
        }

        public override void NewCombination(ITutorialProxy proxy)
        {
            this.initComplete = false;
            proxy.playPresenter.NewCombination();
        }

        /// <summary>
        /// UndoMove is not overridden, so undo requests are ignored in this step.
        /// </summary>
        public override HintResultEnum ShowHint(ITutorialProxy proxy)
        {
            return proxy.playPresenter.ShowHint();
        }

        public override void VertexPush(ITutorialProxy proxy, int vertexNum)
        {
            proxy.iPlayViewEvents.VertexPush(vertexNum);
        }

        public override void MoveMade(ITutorialProxy proxy)
        {
            // Example: on entering, the flag is false; the first MoveMade sets it to true and the
            // second switches to nextState. A NewCombination between them clears the flag, so two
            // more moves are needed.
            if (this.initComplete)
            {
                proxy.tutorialState = nextState;
            }
            else
            {
                this.initComplete = true;
            }
        }
    }
}

/*
 * Tutorial step that lets the player push only one configured vertex, dropping pushes on any other
 * vertex. After each move notification, the step either shows the puzzle hint on the target vertex
 * again or, once the target was pushed, moves on to the next state. Undo and hints use the base
 * defaults and are ignored.
 */
using Localization;
using PuzzleMVP;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Tutorial state for making move.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/MakeMoveState", order = 50)]
    [UsedImplicitly]
    public sealed class MakeMoveState : TutorialStateBase
    {
        /// <summary>
        /// Compared against every VertexPush; only a push on this vertex is forwarded to the play
        /// view events.
        /// </summary>
        [SerializeField] private int targetVertexNum;
        [SerializeField] [NotNull] private StringLocalizatorBase stringLocalizer;
        [SerializeField] [NotNull] private TutorialStateBase nextState;

        /// <summary>
        /// Reset on TransitionIn and NewCombination, so a push from an earlier combination or an
        /// earlier visit never counts.
        /// </summary>
        private bool targetPushed;

        public override void NewCombination(ITutorialProxy proxy)
        {
            targetPushed = false;
            proxy.playPresenter.NewCombination();
        }

        public override void MoveMade(ITutorialProxy proxy)
        {
            // Example: with targetVertexNum 2, a push on 5 is ignored and a MoveMade then shows
            // the hint on vertex 2, while a MoveMade after pushing 2 advances.
            if (!targetPushed)
            {
                // Target vertex was not pushed yet, show hint for it
                proxy.playPresenter.GetComponentInParent<PuzzleViewBase>().ShowHint(targetVertexNum);
            }
            else
            {
                proxy.tutorialState = nextState;
            }
        }

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.messageText = stringLocalizer.localizedString;
            this.targetPushed = false;
            proxy.tutorialView.hintHighlight = false;
            proxy.tutorialView.undoMoveHighlight = false;
        }

        public override void VertexPush(ITutorialProxy proxy, int vertexNum)
        {
            if (vertexNum == targetVertexNum)
            {
                proxy.iPlayViewEvents.VertexPush(vertexNum);
                this.targetPushed = true;
            }
        }
    }
}

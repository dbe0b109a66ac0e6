/*
 * Tutorial step that highlights the undo button and passes undo requests to the wrapped presenter.
 * The next move notification advances to the next state. Vertex pushes and hints use the base
 * defaults, so apart from a new combination, undo is the only request passed on.
 */
using Localization;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// State for tutorial guide about undo move button.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/MoveBackState", order = 51)]
    [UsedImplicitly]
    public sealed class MoveBackState : TutorialStateBase
    {
        [SerializeField] [NotNull] private StringLocalizatorBase stringLocalizer;

        [SerializeField] [NotNull] private TutorialStateBase nextState;
        [SerializeField] [NotNull] private TutorialStateBase firstState;

        public override void NewCombination(ITutorialProxy proxy)
        {
            // A new combination returns the tutorial to its first state before the presenter
            // rebuilds the puzzle.
            proxy.tutorialState = firstState;
            proxy.playPresenter.NewCombination();
        }

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.messageText = stringLocalizer.localizedString;
            // Turns the undo highlight on and the hint highlight off, pointing the player at the
            // undo button for this step.
            proxy.tutorialView.undoMoveHighlight = true;
            proxy.tutorialView.hintHighlight = false;
        }

        public override void UndoMove(ITutorialProxy proxy)
        {
            proxy.playPresenter.UndoMove();
        }

        public override void MoveMade(ITutorialProxy proxy)
        {
            proxy.tutorialState = nextState;
        }
    }
}

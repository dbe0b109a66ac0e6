/*
 * Tutorial step that highlights the hint button and waits for the player to use it. A hint request
 * goes to the wrapped presenter, and the tutorial moves to the next state once the presenter
 * accepted or rejected the request, but not while it is busy. Vertex pushes, undo and move
 * notifications use the base defaults and are ignored.
 */
using Localization;
using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// State for tutorial guide about hint button.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/Tutorial/State/HintState", order = 54)]
    [UsedImplicitly]
    public sealed class HintState : TutorialStateBase
    {
        [SerializeField] [NotNull] private StringLocalizatorBase stringLocalizer;

        [SerializeField] [NotNull] private TutorialStateBase nextState;
        [SerializeField] [NotNull] private TutorialStateBase firstState;

        public override void NewCombination(ITutorialProxy proxy)
        {
            proxy.tutorialState = firstState;
            proxy.playPresenter.NewCombination();
        }

        public override void TransitionIn(ITutorialProxy proxy)
        {
            proxy.tutorialView.messageText = stringLocalizer.localizedString;
            proxy.tutorialView.undoMoveHighlight = false;
            proxy.tutorialView.hintHighlight = true;
        }

        public override HintResultEnum ShowHint(ITutorialProxy proxy)
        {
            HintResultEnum hintResult = proxy.playPresenter.ShowHint();

            if (hintResult == HintResultEnum.HintFailed)
            {
                // A failed hint is only logged; the step still advances below.
                Debug.LogError("Tutorial HintState Critical Error: Hint failed result!");
            }

            // Example: HintBusy keeps this state, so the player can press again; HintSuccess or
            // HintFailed assign nextState, whose TransitionIn runs at once.
            if (hintResult != HintResultEnum.HintBusy)
            {
                proxy.tutorialState = nextState;
            }

            return hintResult;
        }
    }
}

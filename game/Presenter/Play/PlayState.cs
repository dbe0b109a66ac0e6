/*
 * Idle play state that accepts every player request. Moves, undo and new combinations switch the
 * presenter to the configured move state. A hint first asks the hint manager and switches to the
 * hint state only if a hint was granted.
 */
using GameView;
using StandardAssets.Annotations;
using Localization.Stub;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// Idle play state, waiting for player actions.
    /// </summary>
    [CreateAssetMenu(menuName = "CALRIVAN/Play/State/Play State", order = 51)]
    [UsedImplicitly]
    public sealed class PlayState : PlayPresenterStateBase
    {
        [SerializeField] [NotNull] private PlayPresenterStateBase moveState;
        [SerializeField] [NotNull] private PlayPresenterStateBase hintState;
        /// <summary>
        /// Consulted before any state change, so a refused hint leaves the presenter in this state.
        /// </summary>
        [SerializeField] [NotNull] private Hints.HintManagerBase hintManager;

        // State public API
        public override bool MakeMove(PlayPresenter presenter)
        {
            presenter.state = moveState;
            return true;
        }

        public override bool UndoMove(PlayPresenter presenter)
        {
            presenter.state = moveState;
            return true;
        }

        public override bool NewCombination(PlayPresenter presenter)
        {
            presenter.state = moveState;
            return true;
        }

        public override HintResultEnum ShowHint(PlayPresenter presenter)
        {
            // Example: with no hint available, GetHint returns false, ShowHint reports HintFailed
            // and presenter.state stays on PlayState.
            if (!hintManager.GetHint())
            {
                return HintResultEnum.HintFailed;
            }

            presenter.state = hintState;

            return HintResultEnum.HintSuccess;
        }
    }
}

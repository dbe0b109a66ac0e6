using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// The puzzle is solved; only its completion and a new combination are accepted.
    /// </summary>
    [UsedImplicitly]
    public sealed class CompleteState : PlayPresenterStateBase
    {
        [SerializeField] [NotNull] private PlayPresenterStateBase moveState;

        public override bool PuzzleComplete(PlayPresenter presenter)
        {
            return true;
        }

        public override bool NewCombination(PlayPresenter presenter)
        {
            presenter.state = moveState;
            return true;
        }
    }
}

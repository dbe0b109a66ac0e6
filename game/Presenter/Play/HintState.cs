using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// A hint is showing; a move, an undo or a new combination ends it, a second hint is busy.
    /// </summary>
    [UsedImplicitly]
    public sealed class HintState : PlayPresenterStateBase
    {
        [SerializeField] [NotNull] private PlayPresenterStateBase moveState;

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
    }
}

using StandardAssets.Annotations;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// A move is animating; everything but its end is refused.
    /// </summary>
    [UsedImplicitly]
    public sealed class MoveState : PlayPresenterStateBase
    {
        [SerializeField] [NotNull] private PlayPresenterStateBase playState;

        public override void MoveMade(PlayPresenter presenter)
        {
            presenter.state = playState;
        }
    }
}

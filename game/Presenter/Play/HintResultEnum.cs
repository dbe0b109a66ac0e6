/*
 * Outcome of a hint request; only HintSuccess makes the presenter count and show a hint.
 */
namespace Presenter.Play
{
    public enum HintResultEnum
    {
        HintSuccess,
        HintFailed,
        HintBusy,
    }
}

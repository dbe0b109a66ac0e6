using StandardAssets.MotionInput;
using UnityEngine.EventSystems;

namespace Presenter.Play
{
    /// <summary>
    /// Messages from the play presenter to its view.
    /// </summary>
    public interface IPlayPresenterEvents : IEventSystemHandler
    {
        void CompletePuzzle();

        DiscreteMotionBase motion { get; set; }
    }
}

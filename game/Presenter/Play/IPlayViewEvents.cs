using UnityEngine.EventSystems;

namespace Presenter.Play
{
    /// <summary>
    /// Messages from the puzzle view to its presenter.
    /// </summary>
    public interface IPlayViewEvents : IEventSystemHandler
    {
        void VertexPush(int vertexNum);

        void MoveMade();

        void PuzzleComplete();
    }
}

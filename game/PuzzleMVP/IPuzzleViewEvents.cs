/*
 * Requests from the puzzle's controls to the presenter: a hint, an undo or a new combination.
 */
using Presenter.Play;
using UnityEngine.EventSystems;

namespace PuzzleMVP
{
    public interface IPuzzleViewEvents : IEventSystemHandler
    {
        HintResultEnum ShowHint();

        void UndoMove();

        void NewCombination();
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

namespace Stub
{
    using PuzzleMVP;

    public class CreateGUIStub : MonoBehaviour
    {
        public GameObject puzzle;

        private void Awake()
        {
            // Expects exactly one PlayPresenter in the scene at Awake; the buttons below send
            // their events to its object.
            puzzle = FindObjectOfType<Presenter.Play.PlayPresenter>( ).gameObject;
        }

        public void Exit()
        {
            Application.Quit();
        }

        public void ShowHint()
        {
            // The event goes to every IPuzzleViewEvents component on the puzzle object, with no
            // event data.
            ExecuteEvents.Execute<IPuzzleViewEvents>( puzzle, null, ( x, y ) => x.ShowHint() );
        }

        public void UndoMove()
        {
            ExecuteEvents.Execute<IPuzzleViewEvents>( puzzle, null, ( x, y ) => x.UndoMove() );
        }

        public void NewCombination()
        {
            ExecuteEvents.Execute<IPuzzleViewEvents>( puzzle, null, ( x, y ) => x.NewCombination() );
        }
    }
}

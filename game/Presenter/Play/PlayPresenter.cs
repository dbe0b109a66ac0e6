/*
 * Routes each player and view action through the current state object, which either refuses it or
 * switches state and allows it. Only allowed actions touch the move history, the result calculator
 * and the model. When an animated move ends and no vertex is left true, play moves to the complete
 * state, raises the puzzle-complete event and tells the view on this object. The view's later
 * PuzzleComplete report then yields the level result from the calculator and the timer's time.
 * Model changes come in as a list of vertex flags, which are copied into the puzzle view found
 * among the parents.
 */
using System;
using System.Collections.Generic;
using GameStatistics;
using PuzzleMVP;
using StandardAssets.Annotations;
using StandardAssets.TimeAssets;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Presenter.Play
{
    /// <summary>
    /// Play presenter: joins the puzzle view and model through its current state.
    /// </summary>
    [UsedImplicitly]
    public sealed class PlayPresenter : PlayPresenterBase, IPlayViewEvents, IModelEvents, IPuzzleViewEvents
    {
        [SerializeField] [NotNull] private PuzzleModelBase model;
        [SerializeField] [NotNull] private ResultCalculatorBase resultCalculator;
        [SerializeField] [NotNull] private PlayPresenterStateBase startState;
        [SerializeField] [NotNull] private PlayPresenterStateBase completeState;
        [SerializeField] [CanBeNull] private TickTimerBase _playTimer;

        /// <summary>
        /// Vertices pushed since the last new combination, the last on top.
        /// </summary>
        private readonly Stack<int> movesHistory = new Stack<int>();

        public override event Action<PlayResult> LevelCompleteEvent = a => { };
        public override event Action PuzzleCompleteEvent = () => { };

        private void Awake()
        {
            // Every handler calls into state, so it must be set here before any view event
            // arrives.
            state = startState;
        }

        public PlayPresenterStateBase state { get; set; }

        public override TickTimerBase playTimer
        {
            get { return _playTimer; }
            set { _playTimer = value; }
        }

        // IPlayViewEvents
        public void VertexPush(int vertexNum)
        {
            // The state decides first; when it refuses, no history, score or model change happens.
            if (state.MakeMove(this))
            {
                movesHistory.Push(vertexNum);
                resultCalculator.AddMove();
                model.MakeMove(vertexNum);
            }
        }

        public void MoveMade()
        {
            state.MoveMade(this);

            // Any vertex still true means the puzzle is unsolved; an empty state list counts as
            // solved.
            if (model.state.Contains(true))
            {
                return;
            }

            // This overrides whatever state MoveMade just switched to.
            state = completeState;
            PuzzleCompleteEvent();
            ExecuteEvents.Execute<IPlayPresenterEvents>(gameObject, null, (x, y) => x.CompletePuzzle());
        }

        public void PuzzleComplete()
        {
            if (state.PuzzleComplete(this))
            {
                // The result uses the timer's seconds since its last reset.
                LevelCompleteEvent(resultCalculator.GetResult(playTimer.time));
            }
        }

        // IModelEvents
        public void ModelChangedMessage(List<bool> modelState)
        {
            var view = GetComponentInParent<PuzzleViewBase>();
            for (int i = 0; i < modelState.Count; i++)
            {
                view.SetVertex(i, modelState[i]);
            }
        }

        // PlayPresenterBase and IPuzzleViewEvents
        public override void UndoMove()
        {
            // The history check comes first, so an empty history leaves the state untouched.
            if (movesHistory.Count > 0 && state.UndoMove(this))
            {
                resultCalculator.AddMoveBack();
                // Undo pushes the last vertex again through MakeMove, so it relies on a second
                // push of a vertex reversing the first.
                model.MakeMove(movesHistory.Pop());
            }
        }

        public override void NewCombination()
        {
            if (state.NewCombination(this))
            {
                // Old pushes no longer apply to the new combination, so they can't be undone
                // afterwards.
                movesHistory.Clear();
                resultCalculator.ResetResult();
                model.NewCombination();
            }
        }

        public override HintResultEnum ShowHint()
        {
            var result = state.ShowHint(this);
            if (result == HintResultEnum.HintSuccess)
            {
                resultCalculator.AddHint();
                // The hinted vertex is the first entry of operationsState, which must be non-empty
                // whenever a hint succeeds.
                GetComponentInParent<PuzzleViewBase>().ShowHint(model.operationsState[0]);
            }

            return result;
        }
    }
}

/*
 * Wraps a level's play presenter and routes every player request through the current tutorial
 * state, which decides whether the request reaches the wrapped presenter or its view events. Level
 * and puzzle completion events from the wrapped presenter are raised again unchanged, and
 * playTimer reads and writes the wrapped presenter's timer. Assigning tutorialState always runs
 * the new state's TransitionIn, which updates the tutorial view instantiated in Awake.
 */
using System;
using GameStatistics;
using GameView;
using StandardAssets.Annotations;
using StandardAssets.TimeAssets;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Presenter.Play.Tutorial
{
    [UsedImplicitly]
    public sealed class TutorialPresenterDecorator : PlayPresenterBase, IPlayViewEvents, ITutorialProxy
    {
        [SerializeField] [NotNull] private PlayPresenterBase _playPresenter;
        [SerializeField] [NotNull] private TutorialStateBase _tutorialState;
        [SerializeField] [NotNull] private TutorialViewBase _tutorialView;

        private IPlayViewEvents _playViewEvents;

        // PlayPresenterBase API
        public override event Action PuzzleCompleteEvent = () => { };
        public override event Action<PlayResult> LevelCompleteEvent = a => { };

        private void Awake()
        {
            playPresenter.LevelCompleteEvent += x => LevelCompleteEvent(x);
            playPresenter.PuzzleCompleteEvent += () => PuzzleCompleteEvent();

            // The serialized reference is replaced by a scene copy before the first TransitionIn
            // writes to it; OnDestroy removes that copy.
            _tutorialView = Instantiate(_tutorialView.gameObject).GetComponent<TutorialViewBase>();
            tutorialState.TransitionIn(this);

            // Assigned after the starting state's TransitionIn, so that TransitionIn must not use
            // iPlayViewEvents.
            _playViewEvents = playPresenter.GetComponent<IPlayViewEvents>();
        }

        private void OnDestroy()
        {
            // Unity's object check skips the destroy when the view copy is already gone.
            if (tutorialView)
            {
                Destroy(tutorialView.gameObject);
            }
        }

        public PlayPresenterBase playPresenter
        {
            get { return _playPresenter; }
        }

        public override TickTimerBase playTimer
        {
            get { return playPresenter.playTimer; }
            set { playPresenter.playTimer = value; }
        }

        public TutorialStateBase tutorialState
        {
            get { return _tutorialState; }
            set
            {
                _tutorialState = value;
                // Runs even when the same state is assigned again, which applies its message and
                // highlights once more.
                value.TransitionIn(this);
            }
        }

        public TutorialViewBase tutorialView
        {
            get { return _tutorialView; }
        }

        public IPlayViewEvents iPlayViewEvents
        {
            get { return _playViewEvents; }
        }

        public override void UndoMove()
        {
            tutorialState.UndoMove(this);
        }

        public void MoveMade()
        {
            // The inner view events handle the move before the tutorial state reacts and possibly
            // switches state.
            iPlayViewEvents.MoveMade();
            tutorialState.MoveMade(this);
        }

        public override void NewCombination()
        {
            tutorialState.NewCombination(this);
        }

        public void PuzzleComplete()
        {
            // Puzzle completion is forwarded without consulting the tutorial state.
            iPlayViewEvents.PuzzleComplete();
        }

        public override HintResultEnum ShowHint()
        {
            return tutorialState.ShowHint(this);
        }

        public void VertexPush(int vertexNum)
        {
            tutorialState.VertexPush(this, vertexNum);
        }
    }
}

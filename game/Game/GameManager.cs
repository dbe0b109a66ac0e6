/*
 * Drives the game through swappable state assets. Each public command asks the current state for
 * its successor, stores it, then raises the matching event for views. The state setter runs the
 * exit and enter hooks around every real change, so timers and input follow the state. Level
 * completion and running out of hints come from other components and go through the same
 * transitions. Results are published only after the state has moved to its completion successor.
 */
using System;
using Presenter.Play;
using UnityEngine;
using Hints;
using GameStatistics;

namespace Game
{
    public sealed class GameManager : GameManagerBase
    {
        [SerializeField]
        private GameStateBase _state;

        [SerializeField]
        private GameManagerData managerData;

        [SerializeField]
        private HintManagerBase hintManager;

        [SerializeField]
        private ResultPublisherBase resultPublisher;

        public override event Action StartPlayEvent = () => { };

        public override event Action PauseGameEvent = () => { };

        public override event Action<GameResult> LevelCompleteEvent = (a) => { };

        public override event Action ReturnToMenuEvent = () => { };

        public override event Action HintOfferEvent = () => { };

        private void Awake()
        {   
            // Each loaded level's presenter is hooked here, so completion from any level reaches
            // PuzzleCompleteHandler.
            managerData.levelManager.LevelLoadedEvent += x =>
            {
                x.level.GetComponent<PlayPresenterBase>().LevelCompleteEvent += PuzzleCompleteHandler;
            };

            hintManager.ZeroHintsEvent += ZeroHintsHandler;
        }

        public override void PauseGame()
        {
            state = state.PauseGame(managerData);

            // The event fires even when the transition is rejected and the state stays unchanged.
            PauseGameEvent();
        }

        public override void RestartGame()
        {
            state = state.RestartGame(managerData);
        }

        public override void ReturnToMenu()
        {
            state = state.ReturnToMenu(managerData);

            ReturnToMenuEvent();
        }

        public override void StartGame(int blockNumber, int levelNumber)
        {
            state = state.StartGame(managerData, blockNumber, levelNumber);
        }

        public override void NextLevel()
        {
            state = state.LoadNextLevel(managerData);
        }

        public override void StartPlay()
        {
            state = state.StartPlay(managerData);

            StartPlayEvent();
        }

        private GameStateBase state
        {
            get => _state;
            set
            {
                // A null successor, as returned for a rejected transition, leaves the current
                // state in place and runs neither the exit nor the enter hook.
                if(!value)
                {
                    return;
                }

                _state.OnExite(managerData);
                _state = value;
                _state.OnEnter(managerData);
            }
        }

        private void PuzzleCompleteHandler(PlayResult result)
        {
            state = state.LevelComplete(managerData);

            var gameResult = resultPublisher.PublishResult(managerData.levelManager.currentLevelInfo, result);

            LevelCompleteEvent(gameResult);
        }

        private void ZeroHintsHandler()
        {
            state = state.HintOffer(managerData);

            HintOfferEvent();
        }

        private void OnApplicationPause(bool pause)
        {
            // Only going into the background is handled. A state that returns null, as the base
            // class does, is left alone with no error, and no pause event fires.
            if(pause)
            {
                var newState = state.ApplicationPaused(managerData);

                if(newState)
                {
                    state = newState;

                    PauseGameEvent();
                }
            }
        }
    }
}

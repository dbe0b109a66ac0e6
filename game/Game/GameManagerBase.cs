/*
 * Abstract front the views talk to: commands that move the game between menu, preview, play and
 * pause, plus events raised after those moves.
 */
using System;
using UnityEngine;

namespace Game
{
    public abstract class GameManagerBase : MonoBehaviour
    {
        public abstract void StartGame(int blockNumber, int levelNumber);

        public abstract void PauseGame();

        public abstract void RestartGame();

        public abstract void ReturnToMenu();

        public abstract void NextLevel();

        public abstract void StartPlay();

        public abstract event Action StartPlayEvent;

        public abstract event Action PauseGameEvent;

        public abstract event Action ReturnToMenuEvent;

        public abstract event Action<GameResult> LevelCompleteEvent;

        public abstract event Action HintOfferEvent;
    }
}

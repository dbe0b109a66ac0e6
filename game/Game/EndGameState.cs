/*
 * State after a level ends. It keeps the pause state's menu and restart transitions and refuses to
 * resume play. It starts the next level through the menu state's StartGame.
 */
using LevelsSystem;
using UnityEngine;

namespace Game
{
    public sealed class EndGameState : PauseState
    {
        public override GameStateBase LoadNextLevel(GameManagerData data)
        {
            var levelInfo = data.levelManager.nextLevelInfo;

            // With no next level, the base call reports a wrong transition and returns null.
            if (levelInfo == null)
            {
                return base.LoadNextLevel(data);
            }

            return menuState.StartGame(data, levelInfo.blockNumber, levelInfo.levelNumber);
        }

        public override GameStateBase StartPlay(GameManagerData data)
        {
            WrongTransitionError();
            
            return null;
        }
    }
}

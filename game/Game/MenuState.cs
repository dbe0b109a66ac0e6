/*
 * Starting a game loads the requested block and level, then hands over to the level preview.
 */
using UnityEngine;

namespace Game
{
    public sealed class MenuState : GameStateBase
    {
        [SerializeField]
        private GameStateBase levelPreviewState;

        public override GameStateBase StartGame(GameManagerData data, int blockNumber, int levelNumber)
        {
            data.levelManager.LoadLevel(blockNumber, levelNumber);

            return levelPreviewState;
        }
    }
}

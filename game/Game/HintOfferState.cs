/*
 * Waits while hints are offered; resuming play is its only allowed move.
 */
using UnityEngine;

namespace Game
{
    public sealed class HintOfferState : GameStateBase
    {
        [SerializeField]
        private GameStateBase playState;

        public override GameStateBase StartPlay(GameManagerData data)
        {
            return playState;
        }
    }
}

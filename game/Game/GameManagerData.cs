/*
 * Inspector-serialized bundle of the level manager, tick timer and discrete-motion input that
 * every state transition and every enter or exit hook receives. The getters are read-only, so
 * states share these objects but cannot replace them.
 */
using System;
using UnityEngine;
using StandardAssets.MotionInput;
using StandardAssets.TimeAssets;
using LevelsSystem;

namespace Game
{
    [Serializable]
    public sealed class GameManagerData
    {
        [SerializeField]
        private LevelManagerBase _levelManager;

        [SerializeField]
        private TickTimerBase _timer;
        
        [SerializeField]
        private DiscreteMotionBase _discreteMotion;

        /// <summary>
        /// Builds the bundle in code instead of through the inspector.
        /// </summary>
        public GameManagerData(LevelManagerBase levelManager, TickTimerBase timer, DiscreteMotionBase discreteMotion)
        {
            _levelManager = levelManager;
            _timer = timer;
            _discreteMotion = discreteMotion;
        }

        public LevelManagerBase levelManager
        {
            get => _levelManager;
        }

        public TickTimerBase timer
        {
            get => _timer;
        }

        public DiscreteMotionBase discreteMotion
        {
            get => _discreteMotion;
        }
    }
}

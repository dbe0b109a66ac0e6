/*
 * Abstract ScriptableObject contract for loading a level by block and level index, announcing each
 * load, and reporting the current and the following level.
 */
using System;
using UnityEngine;

namespace LevelsSystem
{
    public abstract class LevelManagerBase : ScriptableObject
    {
        public abstract event Action<LevelInfo> LevelLoadedEvent;

        public abstract LevelInfo LoadLevel (int blockNum, int levelNum);

        public abstract LevelInfo currentLevelInfo { get; protected set;}

        public abstract LevelInfo nextLevelInfo { get; }
    }
}

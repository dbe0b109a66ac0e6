/*
 * Read-only block and level indices paired with a Level. The Level is the holder's asset in
 * nextLevelInfo and a spawned instance after LoadLevel.
 */
using UnityEngine;

namespace LevelsSystem
{
    public sealed class LevelInfo
    {
        public LevelInfo (int blockNumber, int levelNumber, Level level)
        {
            this.blockNumber = blockNumber;
            this.levelNumber = levelNumber;
            this.level = level;
        }

        public readonly int blockNumber;
        public readonly int levelNumber;
        public readonly Level level;
    }
}

/*
 * Loads levels from a holder of blocks, each of which holds levels, and keeps one live instance at
 * a time. LoadLevel destroys the current instance, spawns a copy of the requested level at
 * generationPoint, and records it as currentLevelInfo. It then raises LevelLoadedEvent.
 * nextLevelInfo steps to the next level in the same block, then to the first level of the next
 * block. It returns null after the last level, or before any level is loaded.
 */
using System;
using StandardAssets;
using UnityEngine;

namespace LevelsSystem
{
    public sealed class LevelManager : LevelManagerBase
    {
        /// <summary>
        /// Blocks are indexed by blockNum, and the levels inside each block by levelNum.
        /// </summary>
        [SerializeField] LevelsHolderBase levelsHolder = default;    
        [SerializeField] Vector2 generationPoint = Vector2.zero;

        public override event Action<LevelInfo> LevelLoadedEvent = delegate{};

        public override LevelInfo currentLevelInfo { get; protected set;}

        public override LevelInfo nextLevelInfo 
        { 
            get
            {
                //Если уровень не загружен, то дали "нет следующего уровня"
                if (currentLevelInfo == null)
                    return null;

                // E.g. with blocks of 3 and 2 levels, (0,1) gives (0,2), (0,2) gives (1,0), and
                // (1,1) gives null.
                int blockNum = currentLevelInfo.blockNumber;
                int levelNum = currentLevelInfo.levelNumber;
                //Если есть еще уровни в текущем блоке, даем следующий
                if (levelNum < levelsHolder[blockNum].Count - 1)
                    return new LevelInfo (blockNum, levelNum + 1, levelsHolder[blockNum] [levelNum + 1]);

                //Если есть еще блоки, даем первый уровень следующего блока
                if (blockNum < levelsHolder.Count - 1)
                    return new LevelInfo (blockNum + 1, 0, levelsHolder[blockNum + 1] [0]);

                //Иначе у нас последний уровень в последнем блоке
                return null;
            
            }
        }

        public override LevelInfo LoadLevel (int blockNum, int levelNum)
        {
            if (currentLevelInfo != null)
                currentLevelInfo.level.gameObject.Destroy();
            try
            {
                Level target = Instantiate(levelsHolder[blockNum] [levelNum], generationPoint, Quaternion.identity);
                currentLevelInfo = new LevelInfo (blockNum, levelNum, target);
            }
            catch (NullReferenceException)
            {
                StandardAssets.ErrorControl.FailGame ("Try to load wrong Level!");
            }

   
            LevelLoadedEvent(currentLevelInfo);
            return currentLevelInfo;
        }

    }
}

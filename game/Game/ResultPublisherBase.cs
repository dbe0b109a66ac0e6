/*
 * Asset-based contract for turning a level's play result into a GameResult.
 */
using UnityEngine;
using LevelsSystem;
using GameStatistics;

namespace Game
{
    public abstract class ResultPublisherBase : ScriptableObject
    {
        public abstract GameResult PublishResult(LevelInfo info, PlayResult result);
    }
}

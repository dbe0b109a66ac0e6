/*
 * Abstract ScriptableObject contract that turns a level and its PlayResult into a LevelScore.
 */
using UnityEngine;
using LevelsSystem;

namespace GameStatistics
{
    public abstract class ScoreCalculatorBase : ScriptableObject
    {
        public abstract LevelScore CalculateScore(LevelInfo levelInfo, PlayResult result);
    }
}

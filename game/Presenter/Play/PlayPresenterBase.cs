using System;
using GameStatistics;
using StandardAssets.TimeAssets;
using UnityEngine;

namespace Presenter.Play
{
    /// <summary>
    /// Base class for play presenter object.
    /// </summary>
    /// <remarks>
    /// This class contains defitnition of <see cref="PlayPresenter"/> class.
    /// It is necessary for others objects to have access only to limited number of
    /// public methods and events.
    /// </remarks>
    public abstract class PlayPresenterBase : MonoBehaviour
    {
        /// <summary>
        /// Delegate which will be triggered when level is completed.
        /// </summary>
        /// <remarks>
        /// Will be triggered only once per level.
        /// </remarks>
        public abstract event Action<PlayResult> LevelCompleteEvent;

        /// <summary>
        /// Delegate which will be triggered when player have just completed puzzle.
        /// </summary>
        /// <remarks>
        /// Will be triggered only once per play.
        /// </remarks>
        public abstract event Action PuzzleCompleteEvent;

        /// <summary>
        /// Timer used to register play statistics.
        /// </summary>
        public abstract TickTimerBase playTimer { get; set; }

        /// <summary>
        /// Create new combination with same max sum and move limit.
        /// </summary>
        public abstract void NewCombination();

        /// <summary>
        /// Try to show hint.
        /// </summary>
        /// <returns>Hint result. Also it can return that hint is busy now.</returns>
        public abstract HintResultEnum ShowHint();

        /// <summary>
        /// Move one move back.
        /// </summary>
        public abstract void UndoMove();
    }
}

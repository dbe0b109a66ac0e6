/*
 * Read-only pair of moves made and elapsed time for one play, passed to score calculators.
 */
namespace GameStatistics
{
    public struct PlayResult
    {
        public PlayResult(int movesMade, float time)
        {
            this.movesMade = movesMade;
            this.time = time;
        }

        public readonly int movesMade;
        public readonly float time;
    }
}

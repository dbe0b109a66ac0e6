namespace GameStatistics
{
    /// <summary>
    /// Number of stars received for completed level.
    /// </summary>
    public enum StarsCompleteEnum : byte
    {
        /// <summary>
        /// Byte-backed; each value equals its star count, so a cast gives the number of stars.
        /// </summary>
        ZeroStars = 0,
        OneStar = 1,
        TwoStars = 2,
    }
}

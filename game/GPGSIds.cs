/// <summary>
/// Holds the leaderboard identifiers as string constants referenced by name.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_best_result = "LEADERBOARD_BEST_RESULT_ID";
    public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
}

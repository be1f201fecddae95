/// <summary>
/// GPGS identifier constants.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// A placeholder that must be replaced with the real leaderboard id before leaderboard calls
    /// can succeed.
    /// </summary>
    public const string leaderboard_100_doors_games_escape_from_school = "YOUR_LEADERBOARD_ID";
}

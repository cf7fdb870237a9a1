/// <summary>
/// Holds the string identifier used for the high-score leaderboard.
/// </summary>
public static class GPGSIds
{
    
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";

}

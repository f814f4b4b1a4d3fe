namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The timespan to include when displaying scores.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Values start at 1, so default(LeaderboardTimeSpan), which is 0, matches no member.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The collection of leaderboards to display.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Values are explicit, so reordering members does not change them.
        /// </summary>
        Public = 1,
        Social = 2
    }
}

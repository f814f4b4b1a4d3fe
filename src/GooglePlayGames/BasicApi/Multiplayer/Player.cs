#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
namespace GooglePlayGames.BasicApi.Multiplayer {
    /// <summary>
    /// Real-time multiplayer type. Kept for backwards compatibility only.
    /// Please use <see cref="PlayGamesUserProfile"/> instead.
    /// </summary>
    ///
    public class Player : PlayGamesUserProfile {
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl) {
        }
    }
}
#endif

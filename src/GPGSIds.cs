    /// <summary>
    /// Holds compile-time string constants that name the game's achievements and leaderboards, so
    /// that callers refer to each one by a field instead of repeating its identifier string. The
    /// class has no state and no methods.
    /// </summary>
    public static class GPGSIds  
	{
		public const string achievement_thats_pretty_good = "ACHIEVEMENT_THATS_PRETTY_GOOD_ID";

		public const string leaderboard_top_scores = "LEADERBOARD_TOP_SCORES_ID";

		public const string achievement_b = "ACHIEVEMENT_B_ID";

		public const string achievement_c = "ACHIEVEMENT_C_ID";

		public const string achievement_d = "ACHIEVEMENT_D_ID";

		public const string achievement_e = "ACHIEVEMENT_E_ID";

		public const string achievement_three_fiddy = "ACHIEVEMENT_THREE_FIDDY_ID";

		public const string achievement_master_of_time = "ACHIEVEMENT_MASTER_OF_TIME_ID";

		public const string leaderboard_most_gems = "LEADERBOARD_MOST_GEMS_ID";

		public const string achievement_friend_or_foe = "ACHIEVEMENT_FRIEND_OR_FOE_ID";

		public const string achievement_trail = "ACHIEVEMENT_TRAIL_ID";
	}

/*
 * Declares a stats service whose loadPlayerStats call takes a GoogleApiClient and a flag and
 * returns a pending result. That result type extends Result, so it carries a Status alongside the
 * PlayerStats it exposes.
 */
namespace Com.Google.Android.Gms.Games.Stats {
  // Generated from: com.google.android.gms.games.stats.Stats
  public interface Stats{
    global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  } // Stats
}  // namespace Com.Google.Android.Gms.Games.Stats

namespace Com.Google.Android.Gms.Games.Stats {
  // Generated from: com.google.android.gms.games.stats.Stats$LoadPlayerStatsResult
  public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {
    global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
  } // Stats_LoadPlayerStatsResult
}  // namespace Com.Google.Android.Gms.Games.Stats

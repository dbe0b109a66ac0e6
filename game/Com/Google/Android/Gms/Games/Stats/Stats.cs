namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	///  <para>The Games Stats API provides access to the game's player statistics. This  information can be used to do analytics for reporting or analysing  player behavior in retrospect, or tweaking a game in real-time if  predictive analytics is used. All data in this API is only available  to games that have opted in for analytics as part of their Terms of  Service.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/games/stats/Stats
	/// </java-name>
	public interface Stats
	{

		/// <java-name>
		/// loadPlayerStats
		/// </java-name>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}

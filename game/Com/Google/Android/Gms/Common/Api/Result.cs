namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	///  <para>Result of an asynchronous Google API call. Typically, specific APIs define their  own extension of Result to provide additional  methods for inspecting results. For example, calls to the  asynchronous API for obtaining the player and their score returns a  com.google.android.gms.plus.Players.LoadPlayersResult or  com.google.android.gms.games.leaderboard.Leaderboards.LoadPlayerScoreResult,  respectively.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/common/api/Result
	/// </java-name>
	public interface Result
	{

		/// <java-name>
		/// getStatus
		/// </java-name>
		global::Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}

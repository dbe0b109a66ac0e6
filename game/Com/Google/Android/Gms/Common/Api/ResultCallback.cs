namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	///  <para>Base class for asynchronous callback.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/common/api/ResultCallback
	/// </java-name>
	public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result
	{

		/// <java-name>
		/// onResult
		/// </java-name>
		void onResult(R arg_Result_1);
	}
}

using UnityEngine;

namespace StandardAssets
{
	public static class ErrorControl
	{
		/// <summary>
		/// Logs the error and asks the application to quit; returns to the caller, which goes on.
		/// </summary>
		public static void FailGame(string message)
		{
			Debug.LogError(message);
			Application.Quit();
		}
	}
}

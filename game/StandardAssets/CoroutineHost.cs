using UnityEngine;

namespace StandardAssets
{
	/// <summary>
	/// Empty component that runs coroutines for assets, which can't run them themselves.
	/// </summary>
	public sealed class CoroutineHost : MonoBehaviour
	{
	}
}

using UnityEngine;

namespace StandardAssets.InitSystem
{
	/// <summary>
	/// Start component of the first scene: runs its init system once.
	/// </summary>
	[AddComponentMenu("StandardAssets/InitSystem/InitStarter")]
	sealed class InitStarter : MonoBehaviour
	{
		[SerializeField]
		private InitializableSystem initSystem;

		private void Start()
		{
			initSystem.Init();
		}
	}
}

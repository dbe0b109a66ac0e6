/*
 * Loads a scene by build index as an initialization step, holding activation back until loading
 * reaches 0.9, then reports full progress and success and lets the scene activate. The wait runs
 * as a coroutine on a new helper game object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace StandardAssets.InitSystem
{
	[CreateAssetMenu(menuName = "StandardAssets/InitSystem/SceneLoader")]
	sealed class SceneLoader : InitializableSystem
	{
		[SerializeField] private int sceneId;
		
		private AsyncOperation loadingAO;

		public override event Action<bool> InitCompleteEvent = delegate {};

		public override event Action<float> ProgressChangedEvent = delegate {};

		/// <summary>
		/// While activation is held back, Unity's load progress stops at 0.9, so that value marks
		/// the scene as ready.
		/// </summary>
		private const float SceneReadyProgress = 0.9f;

		public override void Init ()
		{
			if (loadingAO != null)
			{
				ErrorControl.FailGame("Loader is Busy");
			}

			loadingAO = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneId);

			if (loadingAO != null)
			{
				loadingAO.allowSceneActivation = false;

				GameObject obj = new GameObject();
				var loader = obj.AddComponent<LevelLoader>();
				loader.StartCoroutine(LoadSceneCorutine());
			}
			else
			{
				InitCompleteEvent(false);
			}
		}
		
		private IEnumerator LoadSceneCorutine ()
		{
			while (loadingAO.progress < SceneReadyProgress)
			{
				ProgressChangedEvent (loadingAO.progress);
				yield return null;
			}
			
			ProgressChangedEvent (1);
			InitCompleteEvent (true);
			loadingAO.allowSceneActivation = true;
			loadingAO = null;
		}

		private sealed class LevelLoader : MonoBehaviour
		{
		}
	}
}

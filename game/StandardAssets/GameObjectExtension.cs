/*
 * Wraps Object lifetime calls; only Destroy is usable as an extension method.
 */
using UnityEngine;

namespace StandardAssets
{
	public static class GameObjectExtension
	{
		public static void DontDestroyOnLoad(GameObject gameObject)
		{
			Object.DontDestroyOnLoad(gameObject);
		}

		public static void Destroy(this GameObject gameObject)
		{
			Object.Destroy(gameObject);
		}
	}
}

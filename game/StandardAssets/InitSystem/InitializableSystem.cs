/*
 * Base for an asset that initializes something, reports progress as a fraction and signals
 * completion with a success flag.
 */
using System;
using UnityEngine;

namespace StandardAssets.InitSystem
{
	public abstract class InitializableSystem : ScriptableObject
	{
		public abstract void Init ();
		public abstract event Action<float> ProgressChangedEvent;
		public abstract event Action<bool> InitCompleteEvent;
	}
}

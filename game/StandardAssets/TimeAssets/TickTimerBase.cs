using System;
using UnityEngine;

namespace StandardAssets.TimeAssets
{
	public abstract class TickTimerBase : MonoBehaviour
	{
		public abstract event Action<float> TickEvent;
		public abstract event Action ResetEvent;

		/// <summary>
		/// Running time in seconds since the last reset.
		/// </summary>
		public abstract float time { get; }

		public abstract void StartTimer();
		public abstract void StopTimer();
		public abstract void ResetTimer();
	}
}

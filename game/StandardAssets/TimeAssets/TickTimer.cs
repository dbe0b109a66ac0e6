/*
 * Accumulates frame time while running and raises TickEvent when time passes the next tick mark;
 * marks are tickTime seconds apart. ResetTimer zeroes the time without stopping the timer.
 */
using System;
using UnityEngine;

namespace StandardAssets.TimeAssets
{
	[AddComponentMenu("StandardAssets/TimeAssets/TickTimer")]
	sealed class TickTimer : TickTimerBase
	{
		[SerializeField, Range(MinTickTime, MaxTickTime)]
		private float tickTime = DefaultTickTime;

		private const float MinTickTime = 0.1f;
		private const float DefaultTickTime = 1;
		private const float MaxTickTime = 60;

		private float _time;
		/// <summary>
		/// Until the first ResetTimer, the first tick comes at the default mark, whatever tickTime
		/// is set to.
		/// </summary>
		private float nextTickTime = DefaultTickTime;
		private bool running;

		public override event Action<float> TickEvent = delegate {};
		public override event Action ResetEvent = delegate {};

		public override float time
		{
			get { return _time; }
		}

		public override void StartTimer()
		{
			running = true;
		}

		public override void StopTimer()
		{
			running = false;
		}

		public override void ResetTimer()
		{
			_time = 0;
			nextTickTime = tickTime;
			ResetEvent();
		}

		private void Update()
		{
			if (!running)
			{
				return;
			}

			_time += Time.deltaTime;
			if (_time >= nextTickTime)
			{
				// A long frame may pass several marks; the loop skips all of them and only one
				// tick fires. With tickTime 1 and time jumping from 0.9 to 3.2, the mark moves
				// from 1 to 4, and one event carries 3.2.
				while (nextTickTime <= _time)
				{
					nextTickTime += tickTime;
				}

				TickEvent(_time);
			}
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

namespace StandardAssets.UI
{
	public static class ScrollCoroutines
	{
		/// <summary>
		/// About this many time constants pass in the given time, so the rest is far below a unit.
		/// </summary>
		private const float DampRate = 8;

		/// <summary>
		/// Eases localPosition.x to x over about time seconds, snaps once within threshold, then
		/// calls done; y and z stay.
		/// </summary>
		public static IEnumerator ScrollToPositionDamp(Transform target, float x, float time, int threshold, Action done)
		{
			while (Math.Abs(target.localPosition.x - x) > threshold)
			{
				var position = target.localPosition;
				var part = 1 - (float) Math.Exp(-Time.deltaTime * DampRate / time);
				position.x += (x - position.x) * part;
				target.localPosition = position;
				yield return null;
			}

			var finalPosition = target.localPosition;
			finalPosition.x = x;
			target.localPosition = finalPosition;

			if (done != null)
			{
				done();
			}
		}
	}
}

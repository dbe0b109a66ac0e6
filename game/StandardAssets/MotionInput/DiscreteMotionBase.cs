using System;
using UnityEngine;

namespace StandardAssets.MotionInput
{
	/// <summary>
	/// Tests for a motion every frame while enabled and reports the one it finds.
	/// </summary>
	public abstract class DiscreteMotionBase : MonoBehaviour
	{
		[SerializeField]
		protected Camera motionCamera;

		public event Action<MotionData> MotionCompleteEvent = delegate {};

		protected abstract MotionData DiscreteTest();

		private void Update()
		{
			var data = DiscreteTest();
			if (data != null)
			{
				MotionCompleteEvent(data);
			}
		}
	}
}

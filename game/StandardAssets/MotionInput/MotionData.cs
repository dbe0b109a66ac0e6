/*
 * Result of a detected motion: the object it selected, fixed at construction.
 */
using UnityEngine;

namespace StandardAssets.MotionInput
{
	public sealed class MotionData
	{
		public readonly GameObject selectedObject;

		public MotionData(GameObject selectedObject)
		{
			this.selectedObject = selectedObject;
		}
	}
}

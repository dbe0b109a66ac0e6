/*
 * When exactly one touch has just begun, returns the object of a 2D collider within radius of the
 * touch point. It returns null in every other case, when ignorUI is set and the touch is over UI,
 * or when nothing overlaps.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandardAssets.MotionInput
{
	[AddComponentMenu("StandardAssets/MotionInput/ObjectPickMotion")]
	sealed class ObjectPickMotion : DiscreteMotionBase
	{
		[SerializeField] private bool ignorUI;
		[SerializeField, Range(MinRadius, MaxRadius)] private float radius = DefaultRadius;
		
		private const float MaxRadius = 10;
		private const float MinRadius = 0.01f;
		private const float DefaultRadius = 0.2f;

		protected override MotionData DiscreteTest()
		{
			// Touches with two or more fingers return null, as does no touch at all.
			if (Input.touchCount != 1)
			{
				return null;
			}

			if (Input.touches [0].phase != TouchPhase.Began)
			{
				return null;
			}


			if (ignorUI && EventSystem.current != null)
			{
				if (EventSystem.current.IsPointerOverGameObject(Input.touches [0].fingerId))
				{
					return null;
				}
			}

			var collider = Physics2D.OverlapCircle(motionCamera.ScreenToWorldPoint (Input.touches[0].position), radius);
			if (collider != null)
			{
				return new MotionData(collider.gameObject);
			}

			return null;
		}
	}
}

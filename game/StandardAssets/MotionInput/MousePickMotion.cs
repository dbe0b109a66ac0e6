/*
 * On a left mouse press, returns the object of the 2D collider under the cursor as motion data. It
 * returns null when nothing is hit, or when ignorUI is set and the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandardAssets.MotionInput
{
	[AddComponentMenu("StandardAssets/MotionInput/MousePickMotion")]
	class MousePickMotion : DiscreteMotionBase
	{
		[SerializeField]
		private bool ignorUI;
		protected override MotionData DiscreteTest()
		{
			if (!Input.GetMouseButtonDown(0))
			{
				return null;
			}

			if (ignorUI && EventSystem.current != null)
			{
				// In the editor, or when there are no touches, the mouse pointer is checked;
				// otherwise the check needs the first touch's finger id.
				if (Application.isEditor || Input.touchCount == 0)
				{
					if (EventSystem.current.IsPointerOverGameObject())
					{
						return null;
					}
				}
				else
				{
					if (EventSystem.current.IsPointerOverGameObject (Input.touches [0].fingerId))
					{
						return null;
					}
				}
			}
			
			var collider = Physics2D.OverlapPoint(motionCamera.ScreenToWorldPoint(Input.mousePosition));
			if (collider != null)
			{
				return new MotionData(collider.gameObject);
			}

			return null;
		}
	}
}

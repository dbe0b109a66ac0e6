using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandardAssets.UI
{
	public abstract class TextScrollBase : MonoBehaviour
	{
		/// <summary>
		/// Raised with the new index when the player slides; setting scrollPosition raises nothing.
		/// </summary>
		public abstract event Action<int> ValueChangedEvent;

		public abstract int scrollPosition { set; }

		public abstract void SetScrollValues(List<string> values);
	}
}

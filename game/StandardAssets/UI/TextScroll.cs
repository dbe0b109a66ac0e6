/*
 * Shows one string of a list in a text field. The slide callbacks step the index with wrap-around
 * and report the new index, while scrollPosition and SetScrollValues only redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StandardAssets.UI
{
	[AddComponentMenu("StandardAssets/UI/TextScroll")]
	sealed class TextScroll : TextScrollBase
	{
		[SerializeField]
		private Text valueText;

		private List<string> values = new List<string>();
		private int position;

		public override event Action<int> ValueChangedEvent = delegate {};

		public override int scrollPosition
		{
			set
			{
				position = value;
				ShowValue();
			}
		}

		public override void SetScrollValues(List<string> values)
		{
			this.values = values;
			ShowValue();
		}

		public void LeftSlideCallback()
		{
			Slide(ScrollSideEnum.LeftSlide);
		}

		public void RightSlideCallback()
		{
			Slide(ScrollSideEnum.RightSlide);
		}

		private void Slide(ScrollSideEnum side)
		{
			// With no values there is nothing to step through, and the modulo below would divide
			// by zero.
			if (values.Count == 0)
			{
				return;
			}

			var step = side == ScrollSideEnum.LeftSlide ? -1 : 1;
			// Adding Count keeps the sum non-negative before the modulo: with three values,
			// sliding left from 0 gives (0 - 1 + 3) % 3 = 2.
			position = (position + step + values.Count) % values.Count;
			ShowValue();

			ValueChangedEvent(position);
		}

		private void ShowValue()
		{
			// An out-of-range index, such as a position set before the values arrive, keeps the
			// old text; setting the values later shows the right one.
			if (position >= 0 && position < values.Count)
			{
				valueText.text = values[position];
			}
		}
	}
}

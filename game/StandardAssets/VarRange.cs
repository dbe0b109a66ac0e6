/*
 * Clamps a value into [min, max] with CompareTo, returning whichever bound it passes.
 */
using System;

namespace StandardAssets
{
	public static class VarRange
	{
		public static T GetInRange<T>(T min, T max, T value) where T : IComparable<T>
		{
			if (value.CompareTo(min) < 0)
			{
				return min;
			}

			return value.CompareTo(max) > 0 ? max : value;
		}
	}
}

namespace StandardAssets
{
	public static class RandomHelper
	{
		/// <summary>
		/// True with the given chance: 0 never, 1 always.
		/// </summary>
		public static bool TestChance(float chance)
		{
			return UnityEngine.Random.value < chance;
		}
	}
}

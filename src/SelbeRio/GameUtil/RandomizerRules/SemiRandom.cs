namespace SelbeRio.GameUtil.RandomizerRules
{
	/// <summary>
	/// Draws over the whole range every time, never the same value twice in a row (unless
	/// min == max), and never runs out.
	/// </summary>
	public class SemiRandom : RandomizerRule
	{
		private bool drawn = false;

		public override int next(bool refill)
		{
			if (min == max)
				lastBlock = min;
			else if (!drawn)
				lastBlock = UnityEngine.Random.Range(min, max + 1);
			else
			{
				// One value fewer than the range, skipping over the last one.
				int v = UnityEngine.Random.Range(min, max);
				if (v >= lastBlock)
					v++;
				lastBlock = v;
			}
			drawn = true;
			return lastBlock;
		}

		public override int getNumbersLeft()
		{
			return max - min + 1;
		}
	}
}

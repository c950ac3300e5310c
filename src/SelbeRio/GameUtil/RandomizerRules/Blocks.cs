using System.Collections.Generic;

namespace SelbeRio.GameUtil.RandomizerRules
{
	/// <summary>
	/// The default rule: a pool holding every value once ("blocks"); each draw takes one out, so no
	/// value repeats until the pool is used up.
	/// </summary>
	public class Blocks : RandomizerRule
	{
		private List<int> blocks = new List<int>();

		public override void init(int min, int max)
		{
			base.init(min, max);
			fill();
		}

		private void fill()
		{
			blocks.Clear();
			for (int i = min; i <= max; i++)
				blocks.Add(i);
		}

		public override int next(bool refill)
		{
			if (blocks.Count == 0)
			{
				if (!refill)
					throw new System.InvalidOperationException("Randomizer " + min + ".." + max + " has no numbers left");
				fill();
			}
			int idx = UnityEngine.Random.Range(0, blocks.Count);
			lastBlock = blocks[idx];
			blocks.RemoveAt(idx);
			return lastBlock;
		}

		public override int getNumbersLeft()
		{
			return blocks.Count;
		}
	}
}

namespace SelbeRio.GameUtil.RandomizerRules
{
	/// <summary>
	/// How a Randomizer draws its values from min..max (both included).
	/// </summary>
	public abstract class RandomizerRule
	{
		protected int min;
		protected int max;
		/// <summary>The last value drawn; 0 before the first draw.</summary>
		protected int lastBlock;

		public virtual void init(int min, int max)
		{
			if (max < min)
				throw new System.ArgumentException("Randomizer range " + min + ".." + max + " is empty");
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// Draws the next value. A used-up rule refills when refill is true, otherwise it throws
		/// InvalidOperationException.
		/// </summary>
		public abstract int next(bool refill);

		public abstract int getNumbersLeft();

		public int getLastBlock()
		{
			return lastBlock;
		}

		public bool hasNumbersLeft()
		{
			return getNumbersLeft() > 0;
		}
	}
}

using SelbeRio.GameUtil.RandomizerRules;

namespace SelbeRio.GameUtil
{
	/// <summary>
	/// Random whole numbers from min to max, both included, drawn with UnityEngine.Random by a rule
	/// (by default Blocks: no value repeats until all were drawn).
	/// </summary>
	public class Randomizer
	{
		public RandomizerRule randomRule;
		private bool autoRefill;

		public Randomizer(int min, int max, bool autoRefill = true)
			: this(new Blocks(), min, max, autoRefill)
		{
		}

		private Randomizer(RandomizerRule rule, int min, int max, bool autoRefill)
		{
			rule.init(min, max);
			randomRule = rule;
			this.autoRefill = autoRefill;
		}

		public static Randomizer CreateRandomizer<TRule>(int min, int max, bool autoRefill = true)
			where TRule : RandomizerRule, new()
		{
			return new Randomizer(new TRule(), min, max, autoRefill);
		}

		/// <summary>Refills a used-up pool when the randomizer was made with autoRefill.</summary>
		public int getRandom()
		{
			return randomRule.next(autoRefill);
		}

		/// <summary>Refills a used-up pool when refill is true, else throws InvalidOperationException.</summary>
		public int getRandom(bool refill)
		{
			return randomRule.next(refill);
		}
	}
}

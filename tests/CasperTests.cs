/*
 * Runs the cap4game1 scene with toAsk set to 3 and then to 7, so the number of questions follows
 * that field. Each question is answered after a 1.6 s wait. In the first two questions, a wrong
 * item is clicked twice first, so badClicks rises by one per question and stays at 2. The log must
 * hold one "asking for: " line per question and a final count of 2, and the scene must end in
 * StarsView.
 */
using System.Linq;
using UnityEngine;
using SelbeRio.Visual;
using Xunit;

public class CasperTests
{
	[Theory]
	[InlineData(3)]
	[InlineData(7)]
	public void AsksToAskItemsCountsEachWrongItemOncePerQuestionAndEndsInStarsView(int toAsk)
	{
		Host.Start("cap4game1", 4);
		CasperTheShopliftingGhost game = GameObject.Find("SCRIPT").GetComponent<CasperTheShopliftingGhost>();
		game.toAsk = toAsk;
		for (int q = 0; q < toAsk; q++)
		{
			Host.Wait(1.6f);
			Assert.True(game.canClick);
			string asked = game.text.CurrentChild.name;
			ObjectSequence right = game.items.Single(i => i.CurrentChild.name == asked);
			if (q < 2)
			{
				// A wrong item still on the shelf, clicked twice: one mistake for this question.
				ObjectSequence wrong = game.items.First(i => i != right && i.transform.position.y > -2);
				Host.Click(wrong.name);
				Host.Click(wrong.name);
				Assert.Equal("CasperSad", game.casper.CurrentChild.name);
			}
			// After question q the count is q + 1 while q < 2, and 2 from then on.
			Assert.Equal(q < 2 ? q + 1 : 2, TestUtil.Get<int>(game, "badClicks"));
			Host.Click(right.name);
			Assert.Equal("CasperHappy", game.casper.CurrentChild.name);
			Host.Wait(1.1f);
			// Only checked before the last question, since after it the scene moves on.
			if (q < toAsk - 1) Assert.Equal(game.targetPosition, right.transform.position);
		}
		Assert.Equal(toAsk, Engine.Lines.Count(l => l.StartsWith("asking for: ")));
		Assert.True(TestUtil.Printed("Had 20 possibilities to go wrong, went wrong: 2 times"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}

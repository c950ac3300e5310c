/*
 * Plays the cap2game1 scene from card choice through two path levels into StarsView. Card finds a
 * right or wrong card from the number last drawn by the card randomizer. The test counts log
 * lines, drags the path points by name and checks the badClicks field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishiesTests
{
	static string Card(BooringLevel booring, bool right)
	{
		// The asked card's child index is the last drawn number minus one.
		uint target = (uint)booring.cardRandom.randomRule.getLastBlock() - 1;
		return booring.cards.First(c => (c.CurrentChildIndex == target) == right).name;
	}

	[Fact]
	public void CardsAndPathsPlayThroughToStars()
	{
		Host.Start("cap2game1", 2);
		Host.Wait(1);
		FishiesLevelManager manager = GameObject.Find("SCRIPT").GetComponent<FishiesLevelManager>();
		BooringLevel booring = manager.booringLevel;
		// The animal name is the child at that index under the first card.
		string wrong = Card(booring, false), animal = booring.cards[0].children[booring.cardRandom.randomRule.getLastBlock() - 1].name;
		Assert.True(TestUtil.Printed("Asking for:" + animal));
		Host.Click(wrong);
		Host.Wait(1.5f);
		Host.Click(wrong); // disabled now: not counted again
		Host.Wait(1.5f);
		// The wrong card, clicked twice, gives one "bad click" line.
		Assert.Equal(1, TestUtil.Count("bad click"));
		Host.Click(Card(booring, true));
		Host.Wait(2);
		Assert.Equal(animal, manager.currentLevel.GetComponent<LineDragger>().animal.CurrentChild.name);

		// The straight path misses the starfish: failed twice, counted once, rebuilt each time.
		for (int i = 0; i < 2; i++)
		{
			Host.Click("Play");
			Host.Wait(9.5f);
		}
		Assert.Equal(2, TestUtil.Count("level finish bad"));
		// Two: one for the wrong card, one for the two failed runs.
		Assert.Equal(2, TestUtil.Get<int>(manager, "badClicks"));
		// The fish swims past its own drag points: they stay, and are not taken for starfish.
		LineDragger dragger = manager.currentLevel.GetComponent<LineDragger>();
		Assert.All(dragger.creator.IntermediateObject, p => Assert.True(p.gameObject.activeSelf));
		Assert.Equal(0, TestUtil.Count("Collected starfish"));
		// Moving Point1 and Point3 bends the path, which is then rebuilt from 301 points.
		Host.Drag("Point1", -2.5f, 2.5f);
		Host.Drag("Point3", 2.5f, 2.5f);
		Assert.Equal(new Vector3(-2.5f, 2.5f, 0), GameObject.Find("Point1").transform.position);
		Assert.Equal(301, dragger.creator.pathRenderer.points.Length);
		Host.Click("Play");
		Host.Wait(9.5f);
		Assert.Equal(1, TestUtil.Count("level finish good"));
		// The bent path collects two starfish.
		Assert.Equal(2, TestUtil.Count("Collected starfish"));
		Assert.All(dragger.creator.IntermediateObject, p => Assert.True(p.gameObject.activeSelf));

		Host.Click(Card(booring, true));
		Host.Wait(2);
		Host.Drag("Point1", -2.5f, -2.5f);
		Host.Drag("Point3", 2.5f, 2.5f);
		Host.Click("Play");
		Host.Wait(8.2f);
		// On the second level every starfish is gone, bringing the total to 4 while badClicks
		// stays at 2.
		Assert.True(manager.currentLevel.GetComponent<LineDragger>().starfish.All(s => !s.activeSelf));
		Assert.Equal(4, TestUtil.Count("Collected starfish"));
		Assert.Equal(2, TestUtil.Get<int>(manager, "badClicks"));
		Host.Wait(1.2f);
		Assert.Equal("StarsView", Engine.SceneName);
	}
}

/*
 * Plays the cap7game1 scene through 20 questions, reading private fields with TestUtil.Get and
 * clicking buttons by name through Host. It checks that curLvl is 0 for questions 0–5, 1 for 6–11
 * and 2 from 12 on, and that from question 12 each right picture also opens a room pick. It checks
 * that wrong clicks are counted once per button per question, and that the game then logs its
 * total and moves to StarsView.
 */
using System.Linq;
using UnityEngine;
using SelbeRio.Visual;
using Xunit;

public class AnimalsAndRoomsTests
{
	AnimalsAndRooms game;

	T F<T>(string field) { return TestUtil.Get<T>(game, field); }

	/// <summary>Waits until the prompt has played and a pick (object or room) is open.</summary>
	void Ready()
	{
		// Polls in 0.1 s steps, at most 100 of them (10 s), and stops as soon as either pick is
		// open.
		for (int i = 0; i < 100 && !F<bool>("canClick") && !F<bool>("canClickOnRoom"); i++) Host.Wait(0.1f);
	}

	/// <summary>The name of the current round's k-th button that shows the asked picture (right) or not.</summary>
	string Button(bool right, int k = 0)
	{
		// Indexes the three button arrays by curLvl, so curLvl must be 0, 1 or 2 here.
		GameObject[] btns = new[] { game.lvl1Btns, game.lvl2Btns, game.lvl3Btns }[F<int>("curLvl")];
		// A button counts as right when the child it shows has the asked index corAnimNr; k then
		// picks among the matching buttons in array order.
		return btns.Where(b => (b.GetComponent<ObjectSequence>().CurrentChildIndex == F<int>("corAnimNr")) == right).ElementAt(k).name;
	}

	[Fact]
	public void ThreeRoundsToStarsViewWithWrongPicksCountedOncePerButton()
	{
		Host.Start("cap7game1", 7);
		game = GameObject.Find("SCRIPT").GetComponent<AnimalsAndRooms>();
		for (int q = 0; q < 20; q++)
		{
			Ready();
			Assert.Equal(q < 6 ? 0 : q < 12 ? 1 : 2, F<int>("curLvl"));
			if (q == 0 || q == 6)
			{
				Host.Click(Button(false));
				Host.Click(Button(false));
			}
			if (q == 12)
			{
				int before = F<int>("badClicks");
				// Buttons 0 and 1 are each clicked twice, which adds two, not four.
				foreach (int k in new[] { 0, 1, 0, 1 }) Host.Click(Button(false, k));
				Assert.Equal(before + 2, F<int>("badClicks"));
			}
			Host.Click(Button(true));
			if (q >= 12)
			{
				Assert.True(F<bool>("canClickOnRoom"));
				string room = game.lvl3Rooms[F<int>("corRoomIndex")].name;
				if (q == 12)
				{
					string wrong = game.lvl3Rooms.First(r => r.name != room).name;
					Host.Click(wrong);
					Host.Click(wrong);
				}
				Host.Click(room);
			}
		}
		// Five in all: one each for the button clicked twice at questions 0 and 6, two for the two
		// buttons at question 12, and one for the wrong room clicked twice.
		Assert.Equal(5, F<int>("badClicks"));
		Host.Wait(1.5f);
		Assert.True(TestUtil.Printed("Had 60 possibilities to go wrong, went wrong: 5 times"));
		Assert.Equal("StarsView", Engine.SceneName);
	}
}

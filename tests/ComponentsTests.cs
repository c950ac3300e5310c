/*
 * Tests single components on objects built by hand after Engine.Reset, without loading a game
 * scene. Flappy builds a camera and a FlappyChar object and runs one frame before the FlappyChar
 * tests act. The other tests cover Geom's launch and angle helpers, TimeCalculator, the
 * three-digit ObjectSequenceNumberDisplay, the two renderer layer components and the events of
 * TweenCallbackHelper.
 */
using System;
using System.Linq;
using UnityEngine;
using SelbeRio.Characters;
using SelbeRio.Visual;
using Xunit;

public class ComponentsTests
{
	/// <summary>
	/// Sets forceToAdd before the first frame, so the component already has it when that frame
	/// runs.
	/// </summary>
	static FlappyChar Flappy()
	{
		Engine.Reset();
		Build.Camera();
		FlappyChar flappy = Build.Obj("Flappy", null, 0, 0).AddComponent<FlappyChar>();
		flappy.forceToAdd = 1000;
		Engine.Frame();
		return flappy;
	}

	[Fact]
	public void FlappyCharStaysStillWhileDeadThenRunsFlapsAndKeepsItsRotation()
	{
		FlappyChar flappy = Flappy();
		Rigidbody2D body = flappy.GetComponent<Rigidbody2D>();
		Vector3 start = flappy.transform.position;
		Host.Wait(1f);
		// Before Init the body stays kinematic and does not move, even after a second.
		Assert.True(body.isKinematic);
		Assert.Equal(start, flappy.transform.position);
		flappy.Init();
		Host.Wait(1f);
		Assert.False(body.isKinematic);
		// Started at x 0, it is about 4 units further after one second of running.
		Assert.InRange(flappy.transform.position.x, 3.8f, 4.2f);
		Assert.True(body.velocity.y < 0);
		Host.Tap();
		Assert.True(body.velocity.y > 0);
		body.rotation = 80;
		Engine.Frame();
		// Rotation set to 80 is held at 45 after one frame; the last argument is the number of
		// decimal places compared.
		Assert.Equal(45f, body.rotation, 3);
	}

	[Fact]
	public void FlappyCharDoesNotFlapOnAClickOnAnExceptionObject()
	{
		FlappyChar flappy = Flappy();
		flappy.hitExceptionScriptNames = new[] { "Runner" };
		Build.Box("Pause", null, 3, 3).AddComponent<Runner>();
		flappy.Init();
		Host.Wait(0.5f);
		Host.Click("Pause");
		// The click lands on an object whose Runner component is listed in
		// hitExceptionScriptNames, so there is no flap and the body keeps falling.
		Assert.True(flappy.GetComponent<Rigidbody2D>().velocity.y < 0);
	}

	[Fact]
	public void GeomLaunchesAlongTheUnitDirectionAndWrapsRotations()
	{
		Engine.Reset();
		Rigidbody2D body = Build.Obj("Ball").AddComponent<Rigidbody2D>();
		Geom.launchObj(body.gameObject, Vector3.zero, new Vector3(3, 4, 0), 10);
		// Direction (3, 4, 0) has length 5, so the unit vector is (0.6, 0.8); times speed 10 that
		// is (6, 8), and the expected velocity is that scaled by 0.02.
		Assert.Equal(new Vector2(6, 8) * 0.02f, body.velocity);
		// An object without a Rigidbody2D makes launchObj throw; Assert.Throws wants exactly the
		// Exception type, not a subclass.
		Assert.Throws<Exception>(() => Geom.launchObj(Build.Obj("Plain"), Vector3.zero, Vector3.one, 1));
		// -30 maps to 330 and 720 maps to 0.
		Assert.Equal(330f, Geom.normalRotation(-30));
		Assert.Equal(0f, Geom.normalRotation(720));
		Assert.Equal(new Vector3(1, 2, 3), Geom.getMidPont(Vector3.zero, new Vector3(2, 4, 6)));
	}

	[Fact]
	public void TimeCalculatorKeepsTheReferenceSpeed()
	{
		// The reference is 4 units in 2 seconds, 2 units per second: 6 units take 3 s, and (0,1)
		// to (0,3) is 2 units, so 1 s.
		TimeCalculator calc = new TimeCalculator(Vector3.zero, new Vector3(4, 0, 0), 2);
		Assert.Equal(3f, calc.calcTime(6));
		Assert.Equal(1f, calc.calcTime(new Vector3(0, 1, 0), new Vector3(0, 3, 0)));
	}

	[Fact]
	public void NumberDisplayHidesLeadingDigitsAndWarnsForWhatItCannotShow()
	{
		Engine.Reset();
		ObjectSequenceNumberDisplay display = Build.Obj("Display").AddComponent<ObjectSequenceNumberDisplay>();
		string[] digits = Enumerable.Range(0, 10).Select(d => d.ToString()).ToArray();
		display.numbers = Enumerable.Range(0, 3).Select(i => Build.Sequence("Digit" + i, display.gameObject, i, 0, digits)).ToArray();
		// The first frame draws the starting 0 although the number is unchanged.
		Engine.Frame();
		// With three digit sequences, 0 shows only the last digit and hides the leading ones.
		Assert.Equal(new[] { false, false, true }, display.numbers.Select(n => n.gameObject.activeSelf));
		display.setNumber(42);
		// 42 hides the first digit and shows 4 and 2 in the last two.
		Assert.Equal(new[] { false, true, true }, display.numbers.Select(n => n.gameObject.activeSelf));
		Assert.Equal("42", display.numbers[1].CurrentChild.name + display.numbers[2].CurrentChild.name);
		display.setNumber(0);
		Assert.Equal(new[] { false, false, true }, display.numbers.Select(n => n.gameObject.activeSelf));
		Assert.Equal("0", display.numbers[2].CurrentChild.name);
		display.setNumber(-1);
		// -1 and 1000 do not fit in three digits; each only warns and currentNumber stays at 0.
		display.setNumber(1000);
		Assert.True(TestUtil.Printed("Warning: Cannot display -1"));
		Assert.True(TestUtil.Printed("Warning: Cannot display 1000"));
		Assert.Equal(0, display.currentNumber);
	}

	[Fact]
	public void RendererLayersSetTheSortingLayerUnlessEmpty()
	{
		Engine.Reset();
		GameObject sprite = Build.Obj("Sprite"), line = Build.Obj("Line"), plain = Build.Obj("Plain");
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<RendererLayer>().sortingLayer = "Front";
		line.AddComponent<LineRendererLayer>().sortingLayer = "Back";
		plain.AddComponent<SpriteRenderer>();
		// An empty layer name leaves the renderer on the Default layer.
		plain.AddComponent<RendererLayer>().sortingLayer = string.Empty;
		Engine.Frame();
		Assert.Equal("Front", sprite.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("Back", line.GetComponent<LineRenderer>().sortingLayerName);
		Assert.Equal("Default", plain.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void TweenCallbackHelperRaisesItsEvents()
	{
		Engine.Reset();
		TweenCallbackHelper helper = Build.Obj("Helper").AddComponent<TweenCallbackHelper>();
		GameObject other = Build.Obj("Other");
		object got = null;
		helper.TweenEventGameObject += g => got = g;
		// A null argument sends the helper's own GameObject instead.
		helper.dispatchWithGameObject(null);
		Assert.Same(helper.gameObject, got);
		helper.dispatchWithGameObject(other);
		Assert.Same(other, got);
		// got is shared by all handlers, so each assert sees the value from the event raised just
		// before it.
		helper.TweenEventString += s => got = s;
		helper.dispatchWithString("done");
		Assert.Equal("done", got);
		helper.TweenEventTarget += h => got = h;
		helper.dispatchWithCurrent();
		Assert.Same(helper, got);
	}
}

/*
 * Stands in for Unity's player in a console. Start resets the engine and sound manager, registers
 * each static method marked with SceneAttribute as a scene builder, sets the chapter and loads a
 * scene. Execute splits a typed line into words and calls Wait, Click, Drag, Tap, Space or Look.
 * Click and Drag first move the mouse onto a named object through MouseOnto, then press and
 * release across Engine.Frame calls. Look walks the root objects and has Describe print each
 * active object and its children, indented.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using SelbeRio.Visual;
using SelbeRio.Interface.InterfacePlayList;

/// <summary>Marks a method that builds the scene of this name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
	public string Name;
	public SceneAttribute(string name) { Name = name; }
}

/// <summary>
/// Does the engine's part that Unity's player does: registers the scene builders, loads a scene and
/// passes typed commands on as mouse and keys.
/// </summary>
public static class Host
{
	/// <summary>A fresh engine with every scene registered; loads scene for chapter (from 1).</summary>
	public static void Start(string scene, int chapter)
	{
		Engine.Reset();
		SelbeRio.Sound.SoundManager.reset();
		// Non-public methods are searched too, so private builders are found. CreateDelegate
		// throws when a marked method is not a parameterless void method.
		foreach (MethodInfo m in typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
		{
			SceneAttribute a = m.GetCustomAttribute<SceneAttribute>();
			if (a != null) Engine.RegisterScene(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
		}
		// chapter counts from 1 and the index from 0: chapter 2 gives index 1.
		ActionList.currentChapterIndex = chapter - 1;
		Engine.LoadScene(scene);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>Mouse onto the active object of this name, left press one frame, release the next.</summary>
	public static bool Click(string name)
	{
		if (!MouseOnto(name)) return false;
		// Click returns true once the mouse is placed, whether or not anything reacts to it.
		Tap();
		return true;
	}

	public static void Tap()
	{
		// Press and release fall in separate frames, so each shows up in its own frame.
		Engine.Press(0);
		Engine.Frame();
		Engine.Release(0);
		Engine.Frame();
	}

	/// <summary>Press on the object, move to world x, y over a few frames, release.</summary>
	public static bool Drag(string name, float x, float y)
	{
		if (!MouseOnto(name)) return false;
		// After MouseOnto, from is the object's point in screen pixels; to turns the world target
		// into screen pixels too.
		Vector3 from = Input.mousePosition, to = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		Engine.Press(0);
		Engine.Frame();
		// Ten steps at i/10, so the last step lands exactly on the target: from x 100 to 200, step
		// 1 is at 110.
		for (int i = 1; i <= 10; i++)
		{
			Engine.SetMouse(Vector3.Lerp(from, to, i / 10f));
			Engine.Frame();
		}
		Engine.Release(0);
		Engine.Frame();
		return true;
	}

	public static void Space()
	{
		Engine.PressSpace();
		Engine.Frame();
	}

	static bool MouseOnto(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || Camera.main == null)
		{
			Console.WriteLine("no active object " + name);
			return false;
		}
		Vector3 at = go.transform.position;
		Collider2D box = go.GetComponent<Collider2D>();
		// With a collider, the mouse aims at the collider's bounds centre, which may differ from
		// the transform position.
		if (box != null)
			at = box.bounds.center;
		Vector3 screen = Camera.main.WorldToScreenPoint(at);
		// z is set to 0, so only the screen x and y count.
		Engine.SetMouse(new Vector3(screen.x, screen.y, 0));
		return true;
	}

	/// <summary>What a player would see: each active object under its parent, with its state.</summary>
	public static string Look()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.transform.parent == null && !go.name.StartsWith("[")) Describe(go, 0, text);
		return text.ToString();
	}

	static void Describe(GameObject go, int depth, StringBuilder text)
	{
		// An inactive object is left out together with its whole subtree.
		if (!go.activeInHierarchy) return;
		Vector3 p = go.transform.position, s = go.transform.localScale;
		StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name + " " + F(p.x) + "," + F(p.y));
		// Scale and rotation appear only when they differ from the defaults.
		if (s.x != 1 || s.y != 1) line.Append(" scale=" + F(s.x) + "," + F(s.y));
		if (go.transform.localEulerAngles.z != 0) line.Append(" rot=" + F(go.transform.localEulerAngles.z));
		ObjectSequence seq = go.GetComponent<ObjectSequence>();
		if (seq != null && seq.CurrentChild != null) line.Append(" shows=" + seq.CurrentChild.name);
		Animator anim = go.GetComponent<Animator>();
		if (anim != null && anim.state != string.Empty) line.Append(" anim=" + anim.state);
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null) line.Append(" alpha=" + F(sprite.color.a));
		_2dxFX_ColorRGB rgb = go.GetComponent<_2dxFX_ColorRGB>();
		if (rgb != null) line.Append(" rgb=" + F(rgb._ColorR) + "," + F(rgb._ColorG) + "," + F(rgb._ColorB));
		_2dxFX_Color color = go.GetComponent<_2dxFX_Color>();
		if (color != null) line.Append(" color=" + F(color._Color.r) + "," + F(color._Color.g) + "," + F(color._Color.b));
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		if (ps != null && ps.isPlaying) line.Append(" (particles playing)");
		text.AppendLine(line.ToString());
		foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, text);
	}

	/// <summary>
	/// Values under 0.005 in size print as 0, so -0.001 gives "0", not "-0". At most two decimals
	/// with a dot: 1.234 gives "1.23".
	/// </summary>
	static string F(float f) { return (Math.Abs(f) < 0.005f ? 0f : f).ToString("0.##", CultureInfo.InvariantCulture); }

	/// <summary>Runs one typed command; false for quit.</summary>
	public static bool Execute(string line)
	{
		// Runs of spaces yield no empty words. A blank line does nothing and keeps the loop going.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "quit": return false;
			case "wait": Wait(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f); break;
			// A name may contain spaces: "click Card 1" clicks "Card 1".
			case "click": if (w.Length > 1) Click(string.Join(" ", w.Skip(1))); break;
			case "drag":
				// The last two words are x and y, and the words between are the name: "drag Animal
				// 5.5 0" drags "Animal" to 5.5, 0.
				if (w.Length > 3) Drag(string.Join(" ", w.Skip(1).Take(w.Length - 3)), float.Parse(w[w.Length - 2], CultureInfo.InvariantCulture), float.Parse(w[w.Length - 1], CultureInfo.InvariantCulture));
				break;
			case "tap": Tap(); break;
			case "key": if (w.Length > 1 && w[1] == "space") Space(); break;
			case "look": Console.Write(Look()); break;
			default: Console.WriteLine("commands: wait SECONDS, click NAME, drag NAME X Y, tap, key space, look, quit"); break;
		}
		return true;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRio.Visual;

/// <summary>Small helpers the scene builders share: objects, colliders, clips, sequences.</summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object with a box collider, so it can be clicked.</summary>
	public static GameObject Box(string name, GameObject parent = null, float x = 0, float y = 0, float w = 1, float h = 1)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return go;
	}

	public static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static AudioClip[] Clips(float seconds, params string[] names)
	{
		return Array.ConvertAll(names, n => Clip(n, seconds));
	}

	public static Camera Camera(float x = 0, float y = 0)
	{
		return Obj("Main Camera", null, x, y, -10).AddComponent<Camera>();
	}

	/// <summary>An ObjectSequence with one child per name.</summary>
	public static ObjectSequence Sequence(string name, GameObject parent, float x, float y, params string[] children)
	{
		GameObject go = Obj(name, parent, x, y);
		foreach (string child in children) Obj(child, go);
		return go.AddComponent<ObjectSequence>();
	}

	/// <summary>A particle system that plays for its duration; playOnAwake as given.</summary>
	public static ParticleSystem Particles(string name, GameObject parent = null, float duration = 1f, bool playOnAwake = false)
	{
		ParticleSystem ps = Obj(name, parent).AddComponent<ParticleSystem>();
		ps.duration = duration;
		ps.playOnAwake = playOnAwake;
		return ps;
	}

	/// <summary>The close button every game scene has: back to the chapter screen.</summary>
	public static GameObject CloseButton()
	{
		GameObject close = Box("CloseButton", null, 6.2f, 4.5f, 0.8f, 0.8f);
		close.AddComponent<GameCloseButtonGerman>();
		return close;
	}
}

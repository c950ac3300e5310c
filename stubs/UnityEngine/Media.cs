// Stand-in for the Unity engine (UnityEngine): camera, sound, particles, animator and renderers.
// Not Unity: nothing is drawn or heard; each keeps the state the scripts and the host read.
using System;

namespace UnityEngine
{
	/// <summary>An orthographic camera over a 1024 x 768 pixel screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 1024, pixelHeight = 768;

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - pixelWidth / 2f) * UnitsPerPixel, p.y + (screen.y - pixelHeight / 2f) * UnitsPerPixel, p.z + screen.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3((world.x - p.x) / UnitsPerPixel + pixelWidth / 2f, (world.y - p.y) / UnitsPerPixel + pixelHeight / 2f, world.z - p.z);
		}
		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
			return new Ray(origin, Vector3.forward);
		}
	}

	public sealed class AudioClip : Object
	{
		int samples, frequency;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>Plays a clip for its length (printing it), unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] double startTime;

		public void Play()
		{
			playing = true;
			startTime = Time.now;
			if (clip != null) Engine.Print("♪ " + clip.name);
		}
		public void Stop() { playing = false; }
		public bool isPlaying
		{
			get { return playing && !destroyed && clip != null && (loop || Time.now - startTime < clip.length); }
		}
	}

	/// <summary>Plays for its duration, then stops by itself unless it loops.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] double startTime;

		internal override void EngineAwake() { if (playOnAwake) Play(); }
		public void Play() { playing = true; startTime = Time.now; }
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && !destroyed && (loop || Time.now - startTime < duration); } }
	}

	/// <summary>Keeps the state it was told to play.</summary>
	public class Animator : Behaviour
	{
		public string state = string.Empty;
		public void Play(string stateName) { state = stateName; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPositions(Vector3[] positions) { Array.Copy(positions, points, Math.Min(positions.Length, points.Length)); }
	}
}

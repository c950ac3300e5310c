// Stand-in for the DOTween tweening library (namespace DG.Tweening): own code written from the
// project's calls, not the library. A hidden object kept across scenes advances every live tween
// each frame of the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear }
	public enum PathType { CatmullRom }
	public enum PathMode { TopDown2D }

	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float duration, delay, elapsed;
		internal bool started, paused, killed;
		internal TweenCallback onComplete;
		internal abstract void Begin();
		internal abstract void Apply(float share);

		/// <summary>Moves the tween on by dt; at its end it sets the end value and calls OnComplete once.</summary>
		internal void Advance(float dt)
		{
			if (paused || killed) return;
			elapsed += dt;
			if (elapsed < delay) return;
			if (!started) { started = true; Begin(); }
			float share = duration <= 0 ? 1 : Math.Min(1f, (elapsed - delay) / duration);
			Apply(share);
			if (share >= 1) Finish();
		}

		internal void Finish()
		{
			killed = true;
			if (onComplete != null) Engine.Safely(() => onComplete());
		}
	}

	public class Tweener : Tween
	{
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Vector3 from, to;
		internal override void Begin() { from = getter(); }
		internal override void Apply(float share) { setter(share >= 1 ? to : Vector3.Lerp(from, to, share)); }
	}

	/// <summary>A Catmull-Rom curve from the position at start through the points.</summary>
	public class PathTweener : Tweener
	{
		internal Vector3[] waypoints;
		internal int resolution;
		internal float lookAhead = -1;
		List<Vector3> samples;
		List<float> lengths;

		internal override void Begin()
		{
			Transform t = (Transform)target;
			List<Vector3> knots = new List<Vector3> { t.position };
			knots.AddRange(waypoints);
			samples = new List<Vector3> { knots[0] };
			for (int i = 0; i < knots.Count - 1; i++)
			{
				Vector3 p0 = knots[Math.Max(i - 1, 0)], p1 = knots[i], p2 = knots[i + 1], p3 = knots[Math.Min(i + 2, knots.Count - 1)];
				for (int s = 1; s <= resolution; s++)
				{
					float u = (float)s / resolution, u2 = u * u, u3 = u2 * u;
					samples.Add(0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3));
				}
			}
			lengths = new List<float> { 0 };
			for (int i = 1; i < samples.Count; i++) lengths.Add(lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]));
			to = samples[samples.Count - 1];
		}

		internal override void Apply(float share)
		{
			Transform t = (Transform)target;
			t.position = GetPoint(share);
			if (lookAhead >= 0)
			{
				Vector3 ahead = GetPoint(Math.Min(1f, share + lookAhead)), here = t.position;
				if (Vector3.Distance(ahead, here) > 1e-4f)
					t.eulerAngles = new Vector3(0, 0, Mathf.Atan2(ahead.y - here.y, ahead.x - here.x) * Mathf.Rad2Deg);
			}
		}

		/// <summary>The point at this share of the curve's length.</summary>
		public Vector3 GetPoint(float share)
		{
			if (samples == null) Begin();
			float total = lengths[lengths.Count - 1], want = Mathf.Clamp01(share) * total;
			if (total <= 0) return samples[0];
			int i = lengths.BinarySearch(want);
			if (i >= 0) return samples[i];
			i = ~i;
			if (i >= samples.Count) return samples[samples.Count - 1];
			float seg = lengths[i] - lengths[i - 1];
			return Vector3.Lerp(samples[i - 1], samples[i], seg <= 0 ? 0 : (want - lengths[i - 1]) / seg);
		}
	}

	/// <summary>Advances the live tweens once a frame.</summary>
	public class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (instance == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenRunner>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.target == null) t.killed = true;
				else t.Advance(Time.deltaTime);
				if (t.killed) tweens.Remove(t);
			}
		}
	}

	public static class TweenExtensions
	{
		static Tweener Make(UnityEngine.Object target, float duration, Vector3 to, Func<Vector3> getter, Action<Vector3> setter)
		{
			Tweener t = new Tweener { target = target, duration = duration, to = to, getter = getter, setter = setter };
			TweenRunner.Add(t);
			return t;
		}

		public static Tweener DOMove(this Transform t, Vector3 to, float duration)
		{
			return Make(t, duration, to, () => t.position, v => t.position = v);
		}
		public static Tweener DOMoveX(this Transform t, float to, float duration)
		{
			return Make(t, duration, new Vector3(to, 0, 0), () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z));
		}
		public static Tweener DOMoveY(this Transform t, float to, float duration)
		{
			return Make(t, duration, new Vector3(0, to, 0), () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
		}
		public static Tweener DOScale(this Transform t, Vector3 to, float duration)
		{
			return Make(t, duration, to, () => t.localScale, v => t.localScale = v);
		}
		public static Tweener DOFade(this SpriteRenderer r, float to, float duration)
		{
			return Make(r, duration, new Vector3(to, 0, 0), () => new Vector3(r.color.a, 0, 0), v => { Color c = r.color; c.a = v.x; r.color = c; });
		}
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			PathTweener p = new PathTweener { target = t, duration = duration, waypoints = path, resolution = Math.Max(1, resolution) };
			TweenRunner.Add(p);
			return p;
		}

		/// <summary>
		/// The ease is ignored, so every tween here moves at a constant rate. DOTween itself shapes
		/// each tween's progress by its ease, and its default ease is not linear.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T Pause<T>(this T t) where T : Tween { t.paused = true; return t; }
		public static T Play<T>(this T t) where T : Tween { t.paused = false; return t; }
		public static T SetLookAt<T>(this T t, float lookAhead) where T : Tween
		{
			PathTweener p = t as PathTweener;
			if (p != null) p.lookAhead = lookAhead;
			return t;
		}
		public static void ForceInit(this Tween t)
		{
			if (!t.started) { t.started = true; t.Begin(); }
		}
		public static void Kill(this Tween t, bool complete)
		{
			if (t.killed) return;
			if (complete) { if (!t.started) t.Begin(); t.Apply(1); t.Finish(); }
			t.killed = true;
		}
		public static Vector3 PathGetPoint(this Tween t, float pathPercentage)
		{
			PathTweener p = t as PathTweener;
			return p == null ? Vector3.zero : p.GetPoint(pathPercentage);
		}
	}
}

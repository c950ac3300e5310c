// Stand-in for the Unity engine (UnityEngine): value types, attributes and small static helpers.
// Not Unity; only what the project's scripts call, behaving as Unity does where they rely on it.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public void Normalize() { float m = magnitude; if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; } }
		public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		/// <summary>
		/// Equals here uses the tolerant == above, so vectors less than 1e-5 apart count as equal,
		/// unlike Unity, whose Equals compares each component exactly; xUnit's Assert.Equal on a
		/// Vector2 or Vector3 goes through Equals and so accepts near values here.
		/// </summary>
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		/// <summary>
		/// As with Vector2, Equals is tolerant here, while Unity's compares each component exactly.
		/// </summary>
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	/// <summary>A rotation, only handed to Instantiate, which keeps the original's.</summary>
	public struct Quaternion { }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		/// <summary>
		/// Compares each channel exactly, unlike Unity, whose Color == lets colours within a small
		/// tolerance count as equal.
		/// </summary>
		public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator !=(Color p, Color q) { return !(p == q); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ a.GetHashCode(); }
		public override string ToString() { return "RGBA(" + r.ToString("F2") + ", " + g.ToString("F2") + ", " + b.ToString("F2") + ", " + a.ToString("F2") + ")"; }
	}

	public struct Bounds
	{
		public Vector3 center;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum KeyCode { Space }

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// Comes from NextDouble, so it is always below 1, unlike Unity, where value can also be 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		/// <summary>Integers: max exclusive, as Unity's.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void LogException(Exception e) { Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }
	}

	public static class Application
	{
		/// <summary>
		/// Always true here, unlike Unity, where it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>An existing folder standing for the game's data folder.</summary>
		public static string dataPath
		{
			get
			{
				string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Program", "Data");
				System.IO.Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Input
	{
		internal static bool[] down = new bool[3], up = new bool[3];
		internal static bool spaceDown;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Space && spaceDown; }
	}

	public abstract class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitUntil : YieldInstruction
	{
		internal Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

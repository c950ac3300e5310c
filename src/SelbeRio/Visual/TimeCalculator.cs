using UnityEngine;

namespace SelbeRio.Visual
{
	/// <summary>
	/// Time calculator.
	/// </summary>
	[System.Serializable]
	public class TimeCalculator
	{
		/// <summary>
		/// Shown read-only in the inspector; set only by the constructors.
		/// </summary>
		[ReadOnly, SerializeField] private float _distance;
		[ReadOnly, SerializeField] private float _time;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelbeRio.Visual.TimeCalculator"/> class.
		/// </summary>
		/// <param name="refPoint1">Ref point1.</param>
		/// <param name="refPoint2">Ref point2.</param>
		/// <param name="time">Time.</param>
		public TimeCalculator (Vector3 refPoint1, Vector3 refPoint2, float time) : this(Vector3.Distance(refPoint1, refPoint2), time) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelbeRio.Visual.TimeCalculator"/> class.
		/// </summary>
		/// <param name="distance">Distance.</param>
		/// <param name="time">Time.</param>
		public TimeCalculator (float distance, float time){
			_distance = distance;
			_time = time;
		}

		/// <summary>
		/// Gets the distance.
		/// </summary>
		/// <value>The distance.</value>
		public float Distance {
			get { return _distance; }
		}

		/// <summary>
		/// Gets the time.
		/// </summary>
		/// <value>The time.</value>
		public float Time {
			get { return _time; }
		}

		/// <summary>
		/// Calculates the time.
		/// </summary>
		/// <returns>The time.</returns>
		/// <param name="point1">Point1.</param>
		/// <param name="point2">Point2.</param>
		public float calcTime(Vector3 point1, Vector3 point2){
			// Only the distance between the points counts, not their direction.
			return calcTime(Vector3.Distance(point1, point2));
		}

		/// <summary>
		/// Calculates the time.
		/// </summary>
		/// <returns>The time.</returns>
		/// <param name="newDistance">New distance.</param>
		public float calcTime(float newDistance){
			// Keeps the reference speed: with 4 units in 2 seconds, 6 units take 6 * 2 / 4 = 3
			// seconds. A zero reference distance gives infinity, or NaN for a zero newDistance.
			return newDistance * _time / _distance;
		}
	}
}

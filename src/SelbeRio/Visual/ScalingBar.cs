using UnityEngine;

namespace SelbeRio.Visual
{
	/// <summary>A bar whose x scale follows precentage (0..100).</summary>
	public class ScalingBar : MonoBehaviour
	{
		public float precentage = 0;

		void Update()
		{
			Vector3 s = transform.localScale;
			s.x = precentage / 100f;
			transform.localScale = s;
		}
	}
}

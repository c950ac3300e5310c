using UnityEngine;

namespace SelbeRio.Visual
{
	/// <summary>
	/// Shows exactly one of its children: the one at CurrentChildIndex.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		[SerializeField] private GameObject[] childObjects;
		[SerializeField] private uint currentChildIndex = 0;
		[SerializeField] private bool indexSet = false;

		/// <summary>
		/// The sequence's objects; when left null or empty, the transform's children in order,
		/// filled on first use (so it works before Awake too).
		/// </summary>
		public GameObject[] children
		{
			get
			{
				if (childObjects == null || childObjects.Length == 0)
				{
					childObjects = new GameObject[transform.childCount];
					for (int i = 0; i < childObjects.Length; i++)
						childObjects[i] = transform.GetChild(i).gameObject;
				}
				return childObjects;
			}
			set { childObjects = value; }
		}

		void Awake()
		{
			// Shows the first child unless an index was already set, e.g. while inactive.
			if (!indexSet && children.Length > 0)
				CurrentChildIndex = 0;
		}

		/// <summary>Setting it shows that child and hides the others.</summary>
		public uint CurrentChildIndex
		{
			get { return currentChildIndex; }
			set
			{
				GameObject[] c = children;
				if (value >= c.Length)
					throw new System.ArgumentOutOfRangeException("CurrentChildIndex", value, name + " has " + c.Length + " children");
				currentChildIndex = value;
				indexSet = true;
				for (int i = 0; i < c.Length; i++)
					c[i].SetActive(i == value);
			}
		}

		public void setCurrentChildIndex(int index)
		{
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, name + ": a child index cannot be negative");
			CurrentChildIndex = (uint)index;
		}

		public GameObject CurrentChild
		{
			get { return children[currentChildIndex]; }
		}
	}
}

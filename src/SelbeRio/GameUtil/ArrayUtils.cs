/*
 * Static list helpers: an in-place shuffle drawn with UnityEngine.Random, and a comma-joined log
 * of ints.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.GameUtil
{
	public static class ArrayUtils
	{
		/// <summary>Shuffles the list in place (Fisher-Yates) with UnityEngine.Random.</summary>
		public static void randomizeList<T>(ref List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				// The int overload of Range excludes its upper end, so j runs from 0 to i.
				int j = Random.Range(0, i + 1);
				T tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}

		public static void printList(List<int> list)
		{
			Debug.Log(string.Join(", ", list));
		}
	}
}

/*
 * A serializable array of ObjectSequence items; the given size goes to the base constructor.
 */
using UnityEngine;
using SelbeRio.Common;

namespace SelbeRio.Visual
{
[System.Serializable]
public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence>
{
	public MultiDimensionalSpriteArray(int size) : base(size) {}
}
}

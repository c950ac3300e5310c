namespace SelbeRio.Interface.CapitolInterface
{
	/// <summary>
	/// An element that exists only as data, e.g. parsed from a playlist action.
	/// </summary>
	public class VirtualElement : IElement
	{
		private CapElementType elementType;
		private int elementIndex;

		public VirtualElement(CapElementType type, int index)
		{
			elementType = type;
			elementIndex = index;
		}

		public CapElementType type { get { return elementType; } }
		public int index { get { return elementIndex; } }
	}
}

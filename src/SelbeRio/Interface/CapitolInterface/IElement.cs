namespace SelbeRio.Interface.CapitolInterface
{
	/// <summary>
	/// An entry of the chapter screen: a lesson or a game, with its number.
	/// </summary>
	public interface IElement
	{
		CapElementType type { get; }
		int index { get; }
	}
}

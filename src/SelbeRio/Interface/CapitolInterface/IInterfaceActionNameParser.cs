using SelbeRio.Interface.InterfacePlayList;

namespace SelbeRio.Interface.CapitolInterface
{
	/// <summary>
	/// Maps a playlist action to the chapter screen element it belongs to.
	/// </summary>
	public interface IInterfaceActionNameParser
	{
		IElement parse(InterfaceAction action);
	}
}

/*
 * Sub types of a playlist action: none, or a part.
 */
namespace SelbeRio.Interface.InterfacePlayList
{
	public enum ActionSubType
	{
		NONE,
		PART
	}
}

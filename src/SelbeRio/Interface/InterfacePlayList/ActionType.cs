/*
 * Kinds of playlist action: none, a movie or a game.
 */
namespace SelbeRio.Interface.InterfacePlayList
{
	public enum ActionType
	{
		NONE,
		MOVIE,
		GAME
	}
}

/*
 * The two results a version check can hold: OK and NEWER_ON_SERVER.
 */
namespace SelbeRio.Interface.Standalone
{
	public enum VersionCheckState
	{
		OK,
		NEWER_ON_SERVER
	}
}

using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>
	/// The scene object's component that carries the AudioSources and runs the playlists' coroutines.
	/// </summary>
	public class SoundPlayer : MonoBehaviour
	{
	}
}

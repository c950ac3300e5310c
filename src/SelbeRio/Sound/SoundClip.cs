/*
 * Pairs an AudioClip with the SoundLayer it was registered in. Its name and Length are read from
 * the clip, and Play hands the clip to the layer's SoundManager, which makes a new AudibleSound on
 * each call.
 */
using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>An AudioClip registered in a layer.</summary>
	public class SoundClip
	{
		public readonly AudioClip clip;
		public readonly SoundLayer layer;

		internal SoundClip(AudioClip clip, SoundLayer layer)
		{
			this.clip = clip;
			this.layer = layer;
		}

		public string name
		{
			get { return clip.name; }
		}

		/// <summary>Seconds.</summary>
		public float Length
		{
			get { return clip.length; }
		}

		public AudibleSound Play()
		{
			return layer.Manager.Play(this);
		}
	}
}

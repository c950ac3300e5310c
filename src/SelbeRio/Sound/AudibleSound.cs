using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>One playing (or played) instance of a SoundClip.</summary>
	public class AudibleSound
	{
		public readonly SoundClip Sound;
		// Set by the manager; null once the scene destroyed it.
		internal AudioSource source;
		private SoundManager manager;
		private bool looping = false;

		internal AudibleSound(SoundClip sound, SoundManager manager)
		{
			Sound = sound;
			this.manager = manager;
		}

		public bool loop
		{
			get { return looping; }
			set
			{
				looping = value;
				if (source != null)
					source.loop = value;
			}
		}

		public bool isPlaying
		{
			get { return source != null && source.isPlaying; }
		}

		/// <summary>Plays (again) from the start, at the volume of the clip's layer.</summary>
		public void Play()
		{
			if (source == null)
				source = manager.takeSource(this);
			source.clip = Sound.clip;
			source.volume = Sound.layer.Volume;
			source.loop = looping;
			source.Play();
		}

		public void Stop()
		{
			if (source != null)
				source.Stop();
		}
	}
}

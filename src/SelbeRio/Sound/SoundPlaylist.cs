using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>Clips played one after another.</summary>
	public class SoundPlaylist
	{
		private List<SoundClip> clips;
		private SoundManager manager;
		private AudibleSound current;
		// Counts Play and Stop calls, so that a stopped run's coroutine ends.
		private int run = 0;

		internal SoundPlaylist(List<SoundClip> clips, SoundManager manager)
		{
			this.clips = new List<SoundClip>(clips);
			this.manager = manager;
		}

		/// <summary>Sum of the clips' lengths, in seconds.</summary>
		public float totalLength
		{
			get
			{
				float sum = 0;
				foreach (SoundClip c in clips)
					if (c != null)
						sum += c.Length;
				return sum;
			}
		}

		/// <summary>Plays the clips from the first one, stopping a run still going.</summary>
		public void Play()
		{
			Stop();
			manager.getPlayer().StartCoroutine(playAll(run));
		}

		public void Stop()
		{
			run++;
			if (current != null)
				current.Stop();
			current = null;
		}

		private IEnumerator playAll(int id)
		{
			foreach (SoundClip c in clips)
			{
				if (c == null)
					continue;
				current = manager.Play(c);
				yield return new WaitForSeconds(c.Length);
				if (id != run)
					yield break;
				current.Stop();
			}
			current = null;
		}
	}
}

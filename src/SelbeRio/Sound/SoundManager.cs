using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>
	/// Holds the sound layers (BACKGROUND, SFX, VOICE) and their clips, and plays clips through
	/// AudioSources on a scene object, so the sounds end with the scene while the clips stay
	/// registered until reset().
	/// </summary>
	public class SoundManager
	{
		private static SoundManager instance;

		private List<SoundLayer> layers = new List<SoundLayer>();
		// Sounds that hold an AudioSource, for StopAll and the layers' volume.
		private List<AudibleSound> audibles = new List<AudibleSound>();
		private SoundPlayer player;

		private SoundManager()
		{
			layers.Add(new SoundLayer("BACKGROUND", this));
			layers.Add(new SoundLayer("SFX", this));
			layers.Add(new SoundLayer("VOICE", this));
		}

		public static SoundManager getInstance()
		{
			if (instance == null)
				instance = new SoundManager();
			return instance;
		}

		/// <summary>Forgets every clip and layer; the next getInstance() makes a fresh manager.</summary>
		public static void reset()
		{
			instance = null;
		}

		public SoundLayer getLayerByName(string name)
		{
			foreach (SoundLayer l in layers)
				if (l.name == name)
					return l;
			return null;
		}

		public SoundClip addSound(AudioClip clip, string layerName)
		{
			SoundLayer layer = getLayerByName(layerName);
			if (layer == null)
				throw new System.ArgumentException("No sound layer called " + layerName);
			return addSound(clip, layer);
		}

		public SoundClip addSound(AudioClip clip, SoundLayer layer)
		{
			SoundClip s = new SoundClip(clip, layer);
			layer.sounds.Add(s);
			return s;
		}

		public List<SoundClip> addSounds(AudioClip[] clips, SoundLayer layer)
		{
			List<SoundClip> list = new List<SoundClip>();
			foreach (AudioClip c in clips)
				list.Add(addSound(c, layer));
			return list;
		}

		public AudibleSound Play(SoundClip clip)
		{
			AudibleSound a = new AudibleSound(clip, this);
			a.Play();
			return a;
		}

		/// <summary>A coroutine for the caller to start: plays the clip after delay seconds.</summary>
		public IEnumerator PlayWithDelay(SoundClip clip, float delay)
		{
			yield return new WaitForSeconds(delay);
			Play(clip);
		}

		/// <summary>Stops every playing sound that does not loop.</summary>
		public void StopAll()
		{
			foreach (AudibleSound a in audibles)
				if (!a.loop)
					a.Stop();
		}

		public SoundPlaylist createPlaylist(List<SoundClip> clips)
		{
			return new SoundPlaylist(clips, this);
		}

		/// <summary>The scene object the sounds play on, made again after a scene load destroyed it.</summary>
		internal SoundPlayer getPlayer()
		{
			if (player == null)
				player = new GameObject("SoundManager").AddComponent<SoundPlayer>();
			return player;
		}

		/// <summary>Gives the sound an AudioSource of its own on the scene object.</summary>
		internal AudioSource takeSource(AudibleSound a)
		{
			audibles.RemoveAll(o => o.source == null);
			audibles.Add(a);
			return getPlayer().gameObject.AddComponent<AudioSource>();
		}

		internal void applyVolume(SoundLayer layer)
		{
			foreach (AudibleSound a in audibles)
				if (a.Sound.layer == layer && a.source != null)
					a.source.volume = layer.Volume;
		}
	}
}

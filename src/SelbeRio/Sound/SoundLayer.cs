using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.Sound
{
	/// <summary>
	/// A named group of clips; its Volume is the volume of every sound of its clips.
	/// </summary>
	public class SoundLayer
	{
		public readonly string name;
		internal List<SoundClip> sounds = new List<SoundClip>();
		private SoundManager manager;
		private float volume = 1f;

		internal SoundLayer(string name, SoundManager manager)
		{
			this.name = name;
			this.manager = manager;
		}

		/// <summary>Also applied at once to the layer's sounds that hold a source.</summary>
		public float Volume
		{
			get { return volume; }
			set
			{
				volume = value;
				manager.applyVolume(this);
			}
		}

		/// <summary>The first clip of this layer with that name, or null (with a warning).</summary>
		public SoundClip getSoundByName(string name)
		{
			foreach (SoundClip s in sounds)
				if (s.name == name)
					return s;
			Debug.LogWarning("No sound " + name + " in layer " + this.name);
			return null;
		}

		internal SoundManager Manager
		{
			get { return manager; }
		}
	}
}

using UnityEngine;

namespace SelbeRio.Events
{
	/// <summary>
	/// Raises ParticleSystemDone each time the particle system on this object goes from playing to
	/// stopped.
	/// </summary>
	public class ParticleSystemEvent : MonoBehaviour
	{
		public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);
		public event ParticlySystemDoneDelegate ParticleSystemDone;

		private ParticleSystem particles;
		private bool wasPlaying;

		/// <summary>
		/// Found on first use: subclasses such as ParticleSystemCleaner hide Awake.
		/// </summary>
		public ParticleSystem attachedParticleSystem
		{
			get
			{
				if (particles == null)
				{
					particles = GetComponent<ParticleSystem>();
				}
				return particles;
			}
		}

		void LateUpdate()
		{
			ParticleSystem system = attachedParticleSystem;
			bool playing = system != null && system.isPlaying;
			if (wasPlaying && !playing)
			{
				wasPlaying = false;
				if (ParticleSystemDone != null)
				{
					ParticleSystemDone(this);
				}
			}
			wasPlaying = playing;
		}

		/// <summary>
		/// Drops every handler of ParticleSystemDone.
		/// </summary>
		public virtual void ResetEvent()
		{
			ParticleSystemDone = null;
		}
	}
}

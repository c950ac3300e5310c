/*
 * When the particle system reports it is done, destroys its own GameObject at the end of that
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SelbeRio.Events;

namespace SelbeRio.Visual
{
[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemCleaner : ParticleSystemEvent {

	void Awake() {
		ParticleSystemDone += ParticleSystemCleaner_ParticleSystemDone;
	}

	void ParticleSystemCleaner_ParticleSystemDone (ParticleSystemEvent target)
	{
		StartCoroutine(destroyMe());
	}

	public override void ResetEvent (){
		base.ResetEvent ();
		// Re-attaches the handler after the base reset, so a reset instance still destroys itself
		// when it finishes.
		ParticleSystemDone += ParticleSystemCleaner_ParticleSystemDone;
	}

	//delay destroy until end of frame
	IEnumerator destroyMe() {
		// Destruction waits until the end of the frame.
		yield return new WaitForEndOfFrame();
		Destroy(this.gameObject);
	}

}
}

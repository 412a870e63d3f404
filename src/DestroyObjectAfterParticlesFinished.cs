/*
 * Polls the listed ParticleSystems every timeToCheck seconds. Once IsAlive reports none alive, it
 * returns the object to ObjectPool or destroys it, as returnObjectToPooler chooses.
 */
using UnityEngine;

public class DestroyObjectAfterParticlesFinished : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public ParticleSystem[] particlesToListen;
	private float accumulatedTime;
	public float timeToCheck = 1.0f;
	public bool returnObjectToPooler = true;
	// Update is called once per frame
	void Update () {
		accumulatedTime += Time.deltaTime;
		if (accumulatedTime <= timeToCheck) return;

		// Keeping the overshoot instead of resetting to zero holds the checks near every
		// timeToCheck seconds; for example, 1.02 s accumulated leaves 0.02.
		accumulatedTime -= timeToCheck;

		CheckForDestruction();
	}

	private void CheckForDestruction() {
		bool allDone = true;
		foreach (ParticleSystem particle in particlesToListen) {
			if (!particle.IsAlive()) continue;
			
			allDone = false;
			break;
		}

		if (!allDone) return;

		if (returnObjectToPooler) {
			DestroyObjectAfterParticlesFinished self = this;
			ObjectPool.Return(ref self, true);
		}
		else {
			Destroy(this.gameObject);
		}
	}
}

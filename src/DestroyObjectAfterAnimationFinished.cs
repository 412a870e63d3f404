/*
 * Every timeToCheck seconds, checks whether any listed Animation is still playing. Once none is,
 * it returns the object to ObjectPool or destroys it, as returnObjectToPooler chooses.
 */
using UnityEngine;

public class DestroyObjectAfterAnimationFinished : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public Animation[] animationsToListen;
	private float accumulatedTime;
	public float timeToCheck = 1.0f;

	// Update is called once per frame
	void Update () {
		accumulatedTime += Time.deltaTime;
		if (accumulatedTime <= timeToCheck) return;

		accumulatedTime -= timeToCheck;

		CheckForDestruction();
	}

	private void CheckForDestruction() {
		bool allDone = true;
		// With an empty array nothing sets allDone to false, so the object is removed at the first
		// check.
		foreach (Animation animation in animationsToListen) {
			if (!animation.isPlaying) continue;

			allDone = false;
			break;
		}

		if (!allDone) return;

		if (returnObjectToPooler) {
			DestroyObjectAfterAnimationFinished self = this;
			ObjectPool.Return(ref self, true);
		}
		else {
			Destroy(this.gameObject);
		}
	}

	public bool returnObjectToPooler = true;
}

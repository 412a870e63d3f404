/*
 * Counts down from time after each enable and, once the count drops below zero, returns the object
 * to ObjectPool or destroys it.
 */
using UnityEngine;

public class DestroyObjectAfterTimeHasPassed : MonoBehaviour {
	public float time = 1.0f;
	public bool returnObjectToPooler = true;
	
	void OnEnable() {
		currentTime = time;
	}
	
	protected float currentTime = 1.0f;
	void Update () {
		currentTime -= Time.deltaTime;
		if (currentTime >= 0) return;
		
		if (returnObjectToPooler) {
			DestroyObjectAfterTimeHasPassed self = this;
			ObjectPool.Return(ref self, true);
		}
		else {
			Destroy(this.gameObject);
		}
	}
}

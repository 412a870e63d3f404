/*
 * Tracks spawn state: enabling marks it spawned, and ForceDespawn clears that and deactivates its
 * object.
 */
using UnityEngine;

public class Respawnable : MonoBehaviour {
	public bool IsSpawned { get; private set; }

	void OnEnable() {
		IsSpawned = true;
	}

	public void ForceDespawn() {
		IsSpawned = false;
		this.gameObject.SetActive(false);
	}
}

/*
 * Once a second while enabled, frees the object when its x is at least distanceToDespawn greater
 * than the player's x. A spawned Respawnable is despawned first, then returned to ObjectPool.
 */
using UnityEngine;
using System.Collections;

public class FreeRespawnableAfterDistance : MonoBehaviour {
	protected Respawnable target;
	public float distanceToDespawn = 30.0f;

	// Use this for initialization
	void OnEnable() {
		target = GetComponent<Respawnable>();
		if (target == null) return;

		StartCoroutine(DespawnAfterDistance());
	}
	
	protected IEnumerator DespawnAfterDistance() {
		while (true) {
			yield return new WaitForSeconds(1.0f);

			if (target == null) {
				yield break;
			}
			else {
				float playerX = SceneSingletonRequireExisting<IngameController>.Instance.Player.transform.position.x;
				float selfX = this.transform.position.x;
				float relativeX = playerX - selfX;
				// With the default 30 and the object at x=10, it is freed once the player's x is
				// -20 or less; any larger player x keeps it.
				if (relativeX > -distanceToDespawn) continue;

				if (target.IsSpawned) {
					target.ForceDespawn();
				}

				ObjectPool.Return(ref target);
			}
		}
	}
}

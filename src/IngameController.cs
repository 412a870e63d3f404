/*
 * In-game singleton that must exist in the scene; it holds Player.
 */
using UnityEngine;

public class IngameController : SceneSingletonRequireExisting<IngameController> {
	public GameObject Player;
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Weldarix.JSON;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void ObjectLivesItsTimeThenGoesBackToThePoolOrIsDestroyed()
	{
		GameObject pooled = new GameObject("pooled");
		// returnObjectToPooler is left at its default here, and this object is expected to be
		// deactivated, not destroyed, once its 0.5 s pass.
		Add<DestroyObjectAfterTimeHasPassed>(pooled, c => c.time = 0.5f);
		GameObject destroyed = new GameObject("destroyed");
		Add<DestroyObjectAfterTimeHasPassed>(destroyed, c => { c.time = 0.5f; c.returnObjectToPooler = false; });

		// Four 0.1 s frames make 0.4 s, short of the 0.5 s lifetime; the two frames after them
		// bring the total to 0.6 s, past it.
		RunSeconds(0.4f);
		Assert.True(pooled.activeSelf);
		Assert.True(destroyed != null);

		RunSeconds(0.2f);
		// A destroyed object compares equal to null, so pooled != null shows the pooled object was
		// only deactivated, while destroyed == null shows the other was destroyed.
		Assert.False(pooled.activeSelf);
		Assert.True(pooled != null);
		Assert.True(destroyed == null);
	}

	[Fact]
	public void ObjectGoesBackToThePoolOnceNoAnimationPlays()
	{
		GameObject obj = new GameObject("effect");
		Animation animation = obj.AddComponent<Animation>();
		animation.Play();
		Add<DestroyObjectAfterAnimationFinished>(obj, c => c.animationsToListen = new[] { animation });

		// 2.5 s of frames with the animation playing must leave the object active; deactivation is
		// only asserted 1.1 s after Stop, not at once.
		RunSeconds(2.5f);
		Assert.True(obj.activeSelf);

		animation.Stop();
		RunSeconds(1.1f);
		Assert.False(obj.activeSelf);
		Assert.True(obj != null);
	}

	[Fact]
	public void ObjectIsDestroyedOnceNoParticleSystemIsAlive()
	{
		GameObject obj = new GameObject("particles");
		ParticleSystem particles = obj.AddComponent<ParticleSystem>();
		particles.Play();
		Add<DestroyObjectAfterParticlesFinished>(obj, c => { c.particlesToListen = new[] { particles }; c.returnObjectToPooler = false; });

		RunSeconds(2.5f);
		Assert.True(obj != null);

		particles.Stop();
		RunSeconds(1.1f);
		Assert.True(obj == null);
	}

	[Fact]
	public void RespawnableFarFromThePlayerIsDespawnedAtTheNextCheck()
	{
		GameObject player = new GameObject("Player");
		new GameObject("IngameController").AddComponent<IngameController>().Player = player;
		// Placed 50 and 10 units along x from the player at the origin; only the farther one is
		// expected to be despawned.
		Respawnable far = Spawn(50);
		Respawnable near = Spawn(10);

		// Nine frames make 0.9 s and eleven make 1.1 s, so the first despawn of the far object
		// must fall between them.
		RunSeconds(0.9f);
		Assert.True(far.IsSpawned);

		RunSeconds(0.2f);
		Assert.False(far.IsSpawned);
		Assert.False(far.gameObject.activeSelf);
		Assert.True(near.IsSpawned);
		Assert.True(near.gameObject.activeSelf);
	}

	/// <summary>
	/// Both components are added while the object is inactive and with its position already set, so
	/// neither wakes before the other is present.
	/// </summary>
	private static Respawnable Spawn(float x)
	{
		GameObject obj = new GameObject("respawnable");
		obj.transform.position = new Vector3(x, 0, 0);
		obj.SetActive(false);
		Respawnable respawnable = obj.AddComponent<Respawnable>();
		obj.AddComponent<FreeRespawnableAfterDistance>();
		obj.SetActive(true);
		return respawnable;
	}

	[Fact]
	public void ObjectTurnsTowardItsMotionPastTheThreshold()
	{
		GameObject obj = new GameObject("arrow");
		obj.AddComponent<FaceTrajectoryScript>();
		// The first frame starts at the origin; the 0.05 move after it is expected to fall below
		// the threshold, so the rotation stays the identity.
		Host.RunFrame(0.1f);

		obj.transform.position = new Vector3(0, 0.05f, 0);
		Host.RunFrame(0.1f);
		Assert.Equal(Quaternion.identity, obj.transform.rotation);

		// Turning left to up is a quarter turn about -z.
		obj.transform.position = new Vector3(0, 1, 0);
		Host.RunFrame(0.1f);
		Quaternion rotation = obj.transform.rotation;
		// A 90° turn has half-angle 45°, whose sine and cosine are both 0.7071, with z negative
		// because the turn is about -z.
		Assert.Equal(-0.7071f, rotation.z, 3);
		Assert.Equal(0.7071f, rotation.w, 3);

		// Moving right, opposite to the reference, is a half turn about z.
		obj.transform.position = new Vector3(1, 1, 0);
		Host.RunFrame(0.1f);
		rotation = obj.transform.rotation;
		// A 180° turn has half-angle 90°, so z is sin 90° = 1 and w is cos 90° = 0.
		Assert.Equal(1, rotation.z, 3);
		Assert.Equal(0, rotation.w, 3);
	}

	[Fact]
	public void StraightTrailSpawnsDiamondsSpawnThicknessApartThenRemovesItself()
	{
		// In straight mode each segment gives its start and every unit after it, its end left out:
		// the first segment, 4 long, gives x 0 to 3, and the second, 2 long, gives y 0 and 1 at x
		// 4, six diamonds in all.
		GameObject trail = Trail(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 2, 0));
		Add<SplineTrailCreator>(trail, c => { c.DrawStrightLine = true; c.diamondType = DiamondDictionary.DiamondType.diamondStar_0; });

		Assert.Equal(new[] { 0f, 1, 2, 3, 4, 4 }, Diamonds(trail, "diamond_star_1").Select(p => p.x));
		Assert.Equal(new[] { 0f, 0, 0, 0, 0, 1 }, Diamonds(trail, "diamond_star_1").Select(p => p.y));
		Assert.Null(trail.GetComponent<SplineTrailCreator>());
	}

	[Fact]
	public void CurvedTrailSpawnsSpawnThicknessDiamondsAlongEachCatmullRomSegment()
	{
		// With spawnThickness 2 each segment gives points at t = 0 and t = 0.5; the uniform
		// Catmull-Rom midpoint (-P0 + 9P1 + 9P2 - P3)/16 gives (-0 + 0 + 36 - 8)/16 = 1.75 and (-0
		// + 36 + 72 - 8)/16 = 6.25, the end nodes acting as their own outer neighbours, and the
		// last node gives no point.
		GameObject trail = Trail(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(8, 0, 0));
		Add<SplineTrailCreator>(trail, c => { c.spawnThickness = 2; c.width = 0; });

		float[] xs = Diamonds(trail, "diamond_circle_1").Select(p => p.x).ToArray();
		Assert.Equal(4, xs.Length);
		Assert.Equal(new[] { 0f, 1.75f, 4, 6.25f }, xs, (a, b) => System.Math.Abs(a - b) < 1e-4f);
		Assert.Null(trail.GetComponent<SplineTrailCreator>());
	}

	[Fact]
	public void GizmoPreviewDrawsTheSamePointsBeforeTheTrailSpawns()
	{
		GameObject trail = Trail(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 2, 0));
		// Kept inactive so the creator does not wake and spawn; only its gizmo drawing runs.
		trail.SetActive(false);
		SplineTrailCreator creator = trail.AddComponent<SplineTrailCreator>();
		creator.DrawStrightLine = true;
		// The counters are static and keep counting across calls, so they are zeroed before each
		// drawing.
		Gizmos.linesDrawn = Gizmos.spheresDrawn = 0;
		Host.DrawGizmos();
		// Straight mode previews the same six points the spawning test expects, each with one
		// sphere and one line.
		Assert.Equal(6, Gizmos.linesDrawn);
		Assert.Equal(6, Gizmos.spheresDrawn);

		creator.DrawStrightLine = false;
		// Three points on each of the two segments make six again.
		creator.spawnThickness = 3;
		creator.width = 0;
		Gizmos.linesDrawn = Gizmos.spheresDrawn = 0;
		Host.DrawGizmos();
		Assert.Equal(6, Gizmos.linesDrawn);
		Assert.Equal(6, Gizmos.spheresDrawn);
	}

	/// <summary>
	/// Nodes become children of the trail named 1, 2, 3 and so on, in the order given, at the given
	/// positions.
	/// </summary>
	private static GameObject Trail(params Vector3[] nodes)
	{
		GameObject trail = new GameObject("trail");
		for (int i = 0; i < nodes.Length; i++)
		{
			GameObject node = new GameObject((i + 1).ToString());
			node.transform.parent = trail.transform;
			node.transform.position = nodes[i];
		}
		return trail;
	}

	/// <summary>
	/// Diamonds are told apart from the nodes by name, since both are children of the trail.
	/// </summary>
	private static IEnumerable<Vector3> Diamonds(GameObject trail, string name)
	{
		return trail.transform.children.Where(c => c.gameObject.name == name).Select(c => c.position);
	}

	[Fact]
	public void DiamondNamesComeFromTheDictionaryAndAnUnmappedTypeLogs()
	{
		Assert.Equal("diamond_four_2", DiamondDictionary.GetNameByType(DiamondDictionary.DiamondType.diamondPlygon_1));
		Assert.Equal("diamond_circle_3", DiamondDictionary.GetNameByType(DiamondDictionary.DiamondType.diamondCircle_2));
		// A type with no entry gives an empty name and logs an error naming the value.
		Assert.Equal("", DiamondDictionary.GetNameByType((DiamondDictionary.DiamondType)50));
		Assert.Contains("Error: Can't Find 50", log.ToString());
	}

	[Fact]
	public void RewardGathersIdsFromJsonAndReadsBackItsOwnJson()
	{
		// The empty card is dropped, customizationItems is a string rather than an array so it is
		// logged and skipped, and the single rewardId is appended after the rewardIds, giving c1,
		// r1, r2.
		JSONObject data = JSONObject.Parse("{\"rewardType\":\"Credit\",\"rewardAmount\":25,\"cards\":[\"c1\",\"\"],"
			+ "\"customizationItems\":\"i1\",\"rewardIds\":[\"r1\"],\"rewardId\":\"r2\"}");
		Reward reward = new Reward(data);
		Assert.Equal(ResourceType.Credit, reward.Type);
		Assert.Equal(25, reward.Amount);
		Assert.Equal(new[] { "c1", "r1", "r2" }, reward.Identifiers);
		Assert.Contains("Error: customizationItems not an array", log.ToString());

		Reward back = new Reward(JSONObject.Parse(reward.ToJson().ToString()));
		Assert.Equal(reward.Type, back.Type);
		Assert.Equal(reward.Amount, back.Amount);
		Assert.Equal(reward.Identifiers, back.Identifiers);

		// Zero amount and an empty identifier list must survive the round trip as well.
		Reward empty = new Reward(JSONObject.Parse(new Reward(ResourceType.Credit, 0, new List<string>()).ToJson().ToString()));
		Assert.Equal(0, empty.Amount);
		Assert.Empty(empty.Identifiers);
	}

	private class Holder : MonoBehaviour
	{
		public GameObject target;
		public Transform place;
		/// <summary>
		/// Marked as allowed to be null, so the inspection is expected to pass over it.
		/// </summary>
		[AllowedAsNullInInspector]
		public GameObject optional = null;
	}

	[Fact]
	public void InspectorFindsNullAndDestroyedFieldsOnActiveAndInactiveObjects()
	{
		GameObject inactive = new GameObject("inactive");
		inactive.SetActive(false);
		Holder holder = inactive.AddComponent<Holder>();
		holder.target = new GameObject("target");
		holder.place = new GameObject("place").transform;
		// Both required fields are set, and a holder on an inactive object is inspected without
		// failing.
		Assert.True(PublicFieldInspector.InspectPublicFieldsForNulls());

		// Destroying the target makes the field compare equal to null, which fails the inspection
		// and is logged under the object's name.
		Object.Destroy(holder.target);
		Assert.False(PublicFieldInspector.InspectPublicFieldsForNulls());
		Assert.Contains("inactive.target == null", log.ToString());

		holder.target = new GameObject("target");
		// Destroying the GameObject also counts for the place field, although that field holds its
		// Transform.
		Object.Destroy(holder.place.gameObject);
		Assert.False(PublicFieldInspector.InspectPublicFieldsForNulls());
		Assert.Contains("inactive.place == null", log.ToString());

		holder.place = new GameObject("place").transform;
		// A holder on an active object with unset fields fails too, so active objects are
		// inspected as well.
		new GameObject("active").AddComponent<Holder>();
		Assert.False(PublicFieldInspector.InspectPublicFieldsForNulls());
		Assert.Contains("active.target == null", log.ToString());
	}
}

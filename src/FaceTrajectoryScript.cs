using UnityEngine;

/*
 * Rotates the object towards trajectory.
 */
public class FaceTrajectoryScript : MonoBehaviour {
	//Do not rotate until the difference between last direction and current direction is greater than this threshold
	public float differenceThreshold = 0.1f;
	//Object is facing towards this direction when its rotation is identity
	public Vector3 referenceDirection = Vector3.left;
	
	/// <summary>
	/// Set in Start so the first Update measures motion from where the object began.
	/// </summary>
	private Vector3 previousPosition = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		//Square magnitude is use instead of magnitude to reduce execution
		//Sqr the threshold once instead of sqr for every frame Start/Update
		differenceThreshold *= differenceThreshold;
		previousPosition = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//Check if the difference is less than the threshold
		if ((this.transform.position - previousPosition).sqrMagnitude < differenceThreshold) return;
		
		// Only reached when the move exceeds the threshold, so the difference is never a zero
		// vector here.
		Vector3 normalizedDifference = (this.transform.position - previousPosition).normalized;
		
		float angle = Vector3.Angle(referenceDirection, normalizedDifference);

		// At an angle of zero the cross product is zero and gives no usable axis, so identity is
		// set directly.
		if (Mathf.Approximately(angle, 0.0f)) {
			this.transform.rotation = Quaternion.identity;
		}
		else {
			Vector3 rotationAxis = Vector3.Cross(referenceDirection, normalizedDifference);
			// At 180 degrees the cross product is zero too, so the half turn is made about the
			// forward axis, the one every other turn in the x-y plane is made about.
			if (rotationAxis == Vector3.zero) rotationAxis = Vector3.forward;
			this.transform.rotation = Quaternion.AngleAxis(angle, rotationAxis);
		}

		// Only updated after a rotation, so small moves add up until they pass the threshold.
		previousPosition = this.transform.position;
	}
}

/*
 * Tracks the target's x each LateUpdate, keeping its own y and starting z.
 */
using UnityEngine;

public class FollowX : MonoBehaviour {
	public Transform followTransform;
	protected float z;
	
	void Start () {
		z = transform.position.z;
	}
	
	
	void LateUpdate () {
		transform.position = new Vector3(followTransform.position.x,transform.position.y,z);
	}
}

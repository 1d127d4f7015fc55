/*
 * Moves the camera toward a target in LateUpdate, with a pull that grows as counter rises.
 * StopFollowing switches it to coasting on a velocity that decays over time. It can blend the
 * orthographic size over time, and it applies a random shake that other code sets through shake
 * and that fades on its own.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Transform followTransform;
	protected float counter = 0f;
	public bool startFollowing = false;
	protected bool following = true;
	protected Vector3 pos = Vector3.zero;
	public bool changeOrtho;
	public float startOrtho = 5f;
	public float endOrtho = 5f;
	public Vector3 diff = Vector3.zero;
	public float shake = 0;
	public float shakeCounter;
	public float shakeRate = 0.033f;
	
	public void StopFollowing() {
		following = false;
		pos = transform.position;
		HurtleLander lander = followTransform.GetComponent<HurtleLander>();
		if(lander!=null) {
			float speed = lander.speed;
			// The coasting velocity points along the target's local up: 1.6 times the lander's
			// speed, or 0.66 times the last measured speed for other targets.
			diff = followTransform.TransformDirection(Vector3.up) * speed;
			diff *= 1.6f;
		} else {
			float speed = diff.magnitude;
			diff = followTransform.TransformDirection(Vector3.up) * speed;
			diff *= 0.66f;
		}
	}
	
	protected float z;
	void Start () {
		z = transform.position.z;
		if(startFollowing)
			counter = 100;
	}
	
	
	void LateUpdate () {
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		if(followTransform.gameObject.active)
			counter += dt * 1f;
		else
			counter += dt * 0.2f;
		
		if(following) {
			// This is the gap per second, which StopFollowing reuses as a speed.
			diff = (followTransform.position - transform.position)/dt;
			transform.position = new Vector3(
				Mathf.Lerp(transform.position.x,followTransform.position.x,Mathf.Clamp(counter*dt,0,1)),
				Mathf.Lerp(transform.position.y,followTransform.position.y,Mathf.Clamp(counter*dt,0,1)),
				z);
		} else {
			diff *= (1.0f - dt*2.0f);
			pos += diff * dt;
			transform.position = Vector3.Lerp (transform.position, pos, dt*8);
			transform.position = new Vector3(transform.position.x,transform.position.y,z);
		}
		
		if(changeOrtho) {
			// fac stays 0 until counter reaches 4 and becomes 1 at counter 9.
			float fac = Mathf.Clamp(counter * 0.2f - 0.8f,0.0f,1.0f);
			if(camera!=null)
				camera.orthographicSize = startOrtho * (1-fac) + endOrtho * fac;
		}
		
		if(shake>0) {
			shakeCounter += dt;
			if(shakeCounter>shakeRate) {
				shakeCounter -= shakeRate;
				transform.position = transform.position + Random.onUnitSphere * shake;
			}
		}
		shake *= 1f - (dt*9);
	}
}

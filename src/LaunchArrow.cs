/*
 * Swings between -100 and 100 degrees. After one second, Fire1 activates the lander, stores this
 * angle in LaunchLander.launchAngle and hides the arrow.
 */
using UnityEngine;

public class LaunchArrow : MonoBehaviour {
	public GameObject lander;
	protected float counter = -1f;
	
	void Start () {
	}
	
	
	void Update () {
		float dt = Mathf.Clamp(Time.deltaTime, 0.0f, 0.033f);
		counter+=dt;
		if(counter>0) {
			if(Input.GetButtonDown("Fire1")) {
				lander.SetActiveRecursively(true);
				LaunchLander.launchAngle = transform.eulerAngles.z;
				gameObject.SetActiveRecursively(false);
			}
		}
		float a = Mathf.PingPong(counter*550,200)-100;
		transform.eulerAngles = new Vector3(0,0,a);
	}

}

/*
 * Starts hidden; Jump places and shows the object with a given sideways speed and upward speed 3,
 * after which gravity, horizontal damping and half-speed bounces off a fixed ground height move it
 * each frame.
 */
using UnityEngine;

public class JumpOut : MonoBehaviour {
	float xI;
	float yI;
	float x;
	float y;
	float ground;
	
	public void Jump(Vector3 pos, float xSpeed, float groundHeight) {
		xI = xSpeed;
		yI = 3;
		x = pos.x;
		y = pos.y;
		transform.position = pos;
		ground = groundHeight;
		gameObject.active = true;
	}
	
	
	// Use this for initialization
	void Start () {
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
		float t = Mathf.Clamp(Time.deltaTime, 0f, 0.033f);
		yI -= 12f*t;
		x += xI * t;
		xI *= 1f - t*3f;
		y += yI * t;
		
		if(y <= ground)
		{
			y = ground;
			yI *= -0.5f;
		}
		
		transform.position = new Vector3(x,y,0f);
	}
}

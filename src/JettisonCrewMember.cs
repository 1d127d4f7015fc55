/*
 * Flings a spinning sprite from a start point with a given velocity. Each frame it applies gravity
 * of 12 units per second squared and strong damping.
 */
using UnityEngine;

public class JettisonCrewMember : MonoBehaviour {
	
	float xI;
	float yI;

	float x;
	float y;
	float z;

	public void Jettison( float xI, float yI, Vector3 pos )
	{
		// Subtracting Vector3.forward moves it one unit toward negative z.
		transform.position = pos - Vector3.forward;
		
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		this.xI = xI;
		this.yI = yI;
	}
	
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
		
		yI -= 12.0f * deltaTime;
		// Damping of 5 per second; at a 0.033 s step the velocity keeps about 84 percent.
		yI *= 1 - deltaTime * 5.0f;
		
		x += xI * deltaTime;
		xI *= 1 - deltaTime * 5.0f;
		
		y += yI * deltaTime;
		
		transform.Rotate(0,0,600 * deltaTime);
		transform.position = new Vector3( x, y, z );
	}
}

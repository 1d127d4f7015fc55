using UnityEngine;

public class Scroll : MonoBehaviour {
	// Use this for initialization
	float xDiff;
	float lastX;
	float offset;
	public float m = 0.9f;
	void Start () {
		lastX = transform.position.x;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		xDiff = (transform.position.x-lastX)*12.0f/256;
		if(xDiff > 0)
		{
			offset += xDiff*m;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
			lastX = transform.position.x;
		}
	}
}

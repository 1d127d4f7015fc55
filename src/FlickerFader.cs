/*
 * Plays a texture array once and then deactivates itself. Restart rewinds to the first frame and
 * reactivates it, so one object can be replayed many times.
 */
using UnityEngine;

public class FlickerFader : MonoBehaviour {
	protected float counter = 0f;
	public float frameRate = 0.0667f;
	public Texture[] flickerTextures;
	int index = 0;
	
	void Start () {
		index = 0;
	}
	public void Restart () {
		index = 0;
		renderer.material.mainTexture = flickerTextures[index];
		gameObject.active = true;
		counter = 0f;
	}
	
	void Update () {
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		counter += dt;
		if(counter > frameRate) {
			counter -= frameRate;
			index++;
			if(index<flickerTextures.Length)
				renderer.material.mainTexture = flickerTextures[index];
			else
				gameObject.active = false;
		}
	}
}

/*
 * Loops a texture array at frameRate, starting on a random frame so copies do not switch in step.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {
	protected float counter = 0f;
	public float frameRate = 0.0667f;
	public Texture[] flickerTextures;
	int index = 0;
	float t;
	
	void Start () {
		index = Random.Range (0,flickerTextures.Length);
	}
	
	
	void Update () {
	if(Time.timeScale>0) {
		// Dividing by timeScale keeps the pace in real time during slow motion; at a zero time
		// scale it advances a fixed 0.02 s.
		t = Mathf.Clamp (Time.deltaTime / Time.timeScale, 0.0f, 0.033f);
	} else {
		t = 0.02f;
	}
	
	counter += t;
		if(counter > frameRate) {
			counter -= frameRate;
			index++;
			renderer.material.mainTexture = flickerTextures[index%flickerTextures.Length];
		}
	}
}

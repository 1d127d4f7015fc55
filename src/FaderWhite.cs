/*
 * Runs a full-screen white fade through one static instance. Fade fades the white in and loads
 * nextScene once opacity reaches 1, so callers set nextScene first. An object set to fade at start
 * instead fades out from white, then hides itself and switches to the circle texture.
 */
using UnityEngine;

public class FaderWhite : MonoBehaviour {
	public Texture fadeTexture;
	public Texture circleTexture;
	protected float counter = 0f;
	public static string nextScene = "";
	public static FaderWhite instance;
	public bool fading;
	public float delay;
	public bool fadingAtStart;

	void Awake () {
		instance = this;
		transform.localPosition = Vector3.forward;
		renderer.material.mainTexture = fadeTexture;
		if(!fadingAtStart)
			gameObject.active = false;
	}
	

	void Start () {
	}
	
	public static void Fade (float d) {
		instance.delay = d;
		instance.fading = true;
		instance.counter = 0;
		instance.gameObject.active = true;
		instance.transform.localScale = Vector3.one*100;
		instance.renderer.material.SetColor("_TintColor",new Color(1,1,1,1));
	}
	
	void Update () {
		// Frame time is capped at 0.033 s. After the delay, the fade-in takes 0.5 s and the
		// fade-out about 0.33 s.
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		if(fading) {
			if(delay>0)
				delay -= dt;
			else
				counter += dt*2;
			if(counter >= 1.0f) 
				Application.LoadLevel(nextScene);
			else {
				renderer.material.SetColor("_TintColor",new Color(1,1,1,counter));
			}
		} else {
			if(delay>0)
				delay -= dt;
			else
				counter += dt*3;
			if(counter >= 1.0f) {
				gameObject.active = false;
				renderer.material.mainTexture = circleTexture;
			} else {
				renderer.material.SetColor("_TintColor",new Color(1,1,1,1-counter));
			}
		}
	}
}

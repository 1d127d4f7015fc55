/*
 * Runs a full-screen black fade through one static instance, as FaderWhite does in white. Fade
 * fades in with the circle texture and FadeSolid with the solid one, both at once, and the level in
 * nextScene loads once opacity reaches 1, so it may be set just after.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	public Texture fadeTexture;
	public Texture circleTexture;
	protected float counter = 0f;
	public static string nextScene = "";
	public static Fader instance;

	void Awake () {
		instance = this;
		transform.localPosition = Vector3.forward;
		gameObject.active = false;
	}
	
	public static void Fade () {
		Show(instance.circleTexture);
	}
	
	public static void FadeSolid () {
		Show(instance.fadeTexture);
	}
	
	static void Show (Texture texture) {
		instance.counter = 0;
		instance.gameObject.active = true;
		instance.transform.localScale = Vector3.one*100;
		instance.renderer.material.mainTexture = texture;
		instance.renderer.material.SetColor("_TintColor",new Color(0,0,0,0));
	}
	
	void Update () {
		// Frame time is capped at 0.033 s, so the fade takes 0.5 s.
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		counter += dt*2;
		if(counter >= 1.0f)
			Application.LoadLevel(nextScene);
		else
			renderer.material.SetColor("_TintColor",new Color(0,0,0,counter));
	}
}

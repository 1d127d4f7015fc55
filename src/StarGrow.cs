/*
 * Loops a flashing star burst: after the delay, it grows with counter squared and fades as alpha
 * runs out.
 */
using UnityEngine;

public class StarGrow : MonoBehaviour{

	protected Sprite sprite;
	private float counter;
	public float delay;
	private float z;
	private float alpha = 3;

	private void Awake() {
		sprite = GetComponent<Sprite>();
		z = transform.position.z;
		counter = 0.2f;
	}

	// Use this for initialization
	private void Start () {
		sprite.SetColor(new Color(1,1,1,0));
	}
	
	private void Update() {
		float dt = Mathf.Clamp(Time.deltaTime,0,0.033f);
		if (delay > 0) {
			delay -= dt;
		} else {
		counter += dt*2;
		alpha -= dt;
		float r = 0.8f + Mathf.Sin (counter * 4)*0.8f;
		float g = 0.8f + Mathf.Sin (counter * 4 + 1.7f)*0.8f;
		float b = 0.8f + Mathf.Sin (counter * 4 + 4.23f)*0.8f;
		// Opacity stays full until alpha drops to 0.5, the last half second of each three-second
		// cycle.
		sprite.SetColor(new Color(r,g,b,Mathf.Clamp(alpha*2,0,1)));
		// Scale goes from 0.12 at counter 0.2 to about 115 at the end of the cycle, when counter
		// reaches 6.2.
		transform.localScale = Vector3.one*counter*counter*3f;
		transform.position = new Vector3(0,0,z+counter*0.1f);
			if (alpha < 0) {
				counter = 0.2f;
				alpha = 3f;
			}
		}
	}
}

/*
 * Raises a TextMesh caption while cycling its colour and draining alpha, and destroys the object
 * once alpha drops below zero.
 */
using UnityEngine;

public class BonusText : MonoBehaviour {
	protected TextMesh text;
	
	public float alpha = 3.0f;
	float counter;
	
	// Use this for initialization
	void Awake () {
		text = GetComponent<TextMesh>();
	}
	
	public void SetText(string s) {
		text.text = s;
	}
	
	// Update is called once per frame
	void Update () {
		float delta = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += delta;
		alpha -= delta;
	
		float r = 0.8f + Mathf.Sin(counter * 20) * 0.8f;
		float g = 0.8f + Mathf.Sin(counter * 20 + 1.7f) * 0.8f;
		float b = 0.8f + Mathf.Sin(counter * 20 + 4.23f) * 0.8f;
	
		// Opacity is alpha doubled and capped at one, so starting from 3 the text stays fully
		// opaque until alpha passes 0.5.
		text.renderer.material.SetColor("_Color", new Color(r, g, b, Mathf.Clamp(alpha * 2.0f, 0.0f, 1.0f)));
		transform.Translate(0, 0.05f * delta, 0);

		if(alpha < 0) {
			Destroy(gameObject);
		}
	}
}

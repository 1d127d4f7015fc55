/*
 * Shows a speech bubble for a set time: SetText activates it and sets its lifetime, then Update
 * fades the text and balloon using the stored color and hides the bubble when time runs out.
 */
using UnityEngine;

public class SpeechText : MonoBehaviour{
	protected TextMesh text;
	private float counter;
	private float alpha = 3;
	public Sprite baloon;
	private Color c;

	private void Awake() {
		text = GetComponent<TextMesh>();
		gameObject.SetActiveRecursively(false);
	}

	public void SetText(string s, float t) {
		text.text = s;
		alpha = t;
		gameObject.SetActiveRecursively(true);
	}

	public void SetColor(Color c2) {
		c = c2;
	}

	public void FlipBaloon(int f) {
		// Uses this object's x scale, not the balloon's own, with the sign of f.
		baloon.transform.localScale = new Vector3(Mathf.Sign(f)*transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}

	private void Update() {
		float dt = Mathf.Clamp(Time.deltaTime,0,0.033f);
		counter+= dt;
		alpha -= dt;
		float r = c.r;
		float g = c.g;
		float b = c.b;
		text.renderer.material.SetColor("_Color",new Color(r,g,b,Mathf.Clamp(alpha*2,0,1)));
		baloon.SetColor(new Color(1,1,1,Mathf.Clamp(alpha*4,0,1)));
		if (alpha < 0) {
			gameObject.SetActiveRecursively(false);
		}
	}
}

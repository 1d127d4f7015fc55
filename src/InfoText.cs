/*
 * Drives a TextMesh colour that eases toward a target each LateUpdate. SetColor snaps to one
 * colour and then fades to another, while ChangeColor only sets the target.
 */
using UnityEngine;

public class InfoText : MonoBehaviour {

	public Camera mainCamera;
	
	protected TextMesh text;
	protected float counter;
	
	protected Color current = Color.blue;
	protected Color fadeTo = Color.blue;

	// Use this for initialization
	void Awake () {
		text = GetComponent<TextMesh>();
	}
	
	void Start () {

	}
	
	public void SetColor( Color c, Color c2 ){
		counter = 0;
		current = c;
		
		text.renderer.material.SetColor( "_Color", c );
		
		fadeTo = c2;
	}
	
	public void ChangeColor( Color c2, float t ){
		// A larger t starts the blend further along; t of 1 or more reaches the target on the next
		// frame.
		counter = t;
		fadeTo = c2;
	}
	
	public void SetText( string s ){
		text.text = s;
	}
	
	void LateUpdate () {
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
		
		counter += deltaTime;
				
		// Using the growing counter as the blend factor speeds the fade up until the colour
		// matches fadeTo at 1 second.
		current = Color.Lerp( current, fadeTo, counter );
		
		text.renderer.material.SetColor( "_Color", current );
	}
}

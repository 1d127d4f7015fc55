/*
 * Provides one global score label. Awake stores the instance and its TextMesh in static fields, so
 * the static SetColor and SetText work only after one instance has woken. Each LateUpdate eases
 * the colour toward fadeTo, and the label can also be pinned to a screen corner.
 */
using UnityEngine;

public class ScoringText : MonoBehaviour {
	
	public static ScoringText instance;
	
	public Camera mainCamera;
	public bool setPosition = true;
	
	protected static TextMesh text;	
	protected float counter;
	
	protected Color current = Color.blue;
	protected Color fadeTo = Color.blue;
	

	// Use this for initialization
	void Awake () {
		text = GetComponent<TextMesh>();
		instance = this;
	}
	
	void Start () {
		
	}
	
	public static void SetColor( Color c, Color c2 ){
		instance.counter = 0;
		instance.current = c;
		
		text.renderer.material.SetColor( "_Color", c );
		
		instance.fadeTo = c2;
	}
	
	public static void SetText( string s ){
		text.text = s;
	}
	
	void LateUpdate () {
		
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
		
		counter += deltaTime;
				
		// Using the growing counter as the blend factor means the colour matches fadeTo after 1
		// second.
		current = Color.Lerp( current, fadeTo, counter );
		
		text.renderer.material.SetColor( "_Color", current );
		
		if( setPosition )
			transform.position = mainCamera.ScreenToWorldPoint( new Vector3(Screen.width - 20, Screen.height - 20, 1 ) );
	}
}

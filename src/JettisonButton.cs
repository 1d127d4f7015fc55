/*
 * Shows a rocking prompt that follows the lander. Once the delay has run out, a Fire1 press calls
 * lander.Jettison and hides the prompt.
 */
using UnityEngine;

public class JettisonButton : MonoBehaviour {
	
	public HurtleLander lander;
	
	protected float counter = -1;
	protected float delay = 0.5f;

	// Use this for initialization
	void Start () {		
	}
	
	void MakeActive()
	{
		delay = 2.0f;
		Debug.Log("Delayed");
	}
	
	// Update is called once per frame
	void Update () {
		
		if( delay <= 0 && Input.GetButtonDown("Fire1") )
		{
			lander.Jettison();
			
			gameObject.SetActiveRecursively( false );
		}
		// Dividing by timeScale keeps both timers in real seconds even when game time is scaled.
		delay -= Time.deltaTime / Time.timeScale;
		counter += Time.deltaTime / Time.timeScale;
		
		// Swings between -30 and 30 degrees, once out and back per second.
		float a = Mathf.PingPong( counter * 120, 60 ) - 30;
		transform.eulerAngles = new Vector3(0,0,a);
		
		transform.position = new Vector3(lander.transform.position.x,lander.transform.position.y,transform.position.z);
		
	}
}

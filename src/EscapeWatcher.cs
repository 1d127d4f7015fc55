/*
 * Quits the application on the frame Escape is first pressed.
 */
using UnityEngine;

public class EscapeWatcher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}

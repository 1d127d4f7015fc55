/*
 * Spins this object about its local y axis at 10 degrees per second.
 */
using UnityEngine;

public class WorldRotate : MonoBehaviour{
	// Use this for initialization
	private void Start () {
	}
	
	private void Update() {
		transform.Rotate(0,10f * Time.deltaTime,0,Space.Self);
	}
}

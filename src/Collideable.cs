/*
 * A scoreable target with a bonus label and hit extents; Kill starts any particle emission, hides
 * any mesh, clears alive and deactivates each object in deactivate.
 */
using UnityEngine;

public class Collideable : MonoBehaviour 
{
	public GameObject[ ] deactivate;
	public bool alive = true;
	public string bonusText = string.Empty;
	public int score = 100;
	public float size = 0.2f;
	/// <summary>
	/// A hit needs both offsets from the ship strictly under xSize and ySize.
	/// </summary>
	public float xSize = 0.2f;
	public float ySize = 0.3f;
	public bool fleshy = false;
	public bool coolant = false;
	
	public void Kill()
	{
		ParticleEmitter pe = (ParticleEmitter) GetComponent(typeof(ParticleEmitter));
		if(pe != null)
		{
			pe.emit = true;
		}
		MeshRenderer mr = (MeshRenderer) GetComponent(typeof(MeshRenderer));
		if(mr != null)
		{
			mr.enabled = false;
		}
		alive = false;
		
		for(int i = 0; i < deactivate.Length; i++)
		{
			deactivate[i].active = false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

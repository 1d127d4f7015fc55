/*
 * Drives one wobbling hand. Start saves its rest position. Update sums several coupled sine phases
 * into a vertical bob and a sideways jitter, while the shared static encroachment slides the hand
 * inward. Hurt swaps textures and emits particles as health falls.
 */
using UnityEngine;

public class Hand : MonoBehaviour{

	public int direction = 1; //-1 for left, +1 for right
	private float sin1;
	private float sin2;
	private float sin3;
	private float sin1I;
	private float sin2I;
	/// <summary>
	/// Shared by every hand and raised by HighFiveControl, so both hands close in together.
	/// </summary>
	public static float encroachment = 0;
	protected Vector3 pos;
	private float counter = 0;
	public int health = 3;
	public Texture failTexture;
	public Texture nearDeathTexture;
	public Texture deathTexture;
	public ParticleEmitter bloodParticles;
	public ParticleEmitter squirtParticles;
	public ParticleEmitter fleshParticles;
	protected float bloodTime;

	// Use this for initialization
	void Start () {

		sin1 = Random.value*2;
		sin1I = Random.value*2;
		sin2 = Random.value*2;
		sin2I = Random.value*2;
		sin3 = Random.value*2;
		encroachment = 0;
		pos = transform.position;
		// Starts 0.15 back from rest, against its inward direction; e.g. direction -1 at x 0.5
		// starts at 0.65 and eases in.
		transform.position = new Vector3(pos.x-direction*0.15f,pos.y,pos.z);
	}
	
	public void Hurt(){
		health -= 1;
		// Going from 3 to 2 health shows the fail texture and 2 to 1 the near-death one; reaching
		// 0 shows the death texture with far more blood and flesh.
		if (health > 1) {
			renderer.material.mainTexture = failTexture;
			bloodParticles.transform.position = transform.position;
			bloodParticles.Emit(12);
		} else if (health>0){
			renderer.material.mainTexture = nearDeathTexture;
			bloodParticles.transform.position = transform.position;
			bloodParticles.Emit(12);
		} else {
			fleshParticles.transform.position = transform.position;
			fleshParticles.Emit(30);
		bloodParticles.transform.position = transform.position;
		bloodParticles.Emit(90);
			renderer.material.mainTexture = deathTexture;
		}
	}

	// Update is called once per frame
	void Update () {
		// Clamping dt to 0.033 keeps a slow frame from jumping the phases.
		float dt = Mathf.Clamp(Time.deltaTime,0,0.033f);
		counter += dt;
		// Ramps from 0 to 1 over the first second so the opening slide eases in.
		float goodCount = Mathf.Clamp(counter,0,1);
		if (health <= 0){
			bloodTime -= dt;
			if (bloodTime < 0) {
				bloodTime = 0.1f + Random.value*1.2f;
				squirtParticles.transform.position = transform.position + new Vector3(direction*-0.12f,-0.2f,0.2f);
				squirtParticles.worldVelocity = new Vector3(direction*0.6f,1.2f,0);
				squirtParticles.Emit(2+Random.Range(0,2));
			}
		}
		sin1 += (5.3f + encroachment*3 + Mathf.Sin(sin1I)*3.66f) * dt;
		sin2 += (3.9f + encroachment*7 + Mathf.Sin(sin2I)*1.96f) * dt;
		sin3 += (1f + Mathf.Sin(sin1)*0.8f) * dt;
		sin1I += (1.4f + Mathf.Sin(sin2)*0.82f) * dt;
		sin2I += 0.57f * dt;
		if (health <= 0) {
			sin3 += (2 + Mathf.Sin(sin1)*0.3f) * dt;
		}
		// The bob peaks near 0.135 in total, so matching heights within 0.01 takes good timing.
		float yMod = Mathf.Sin(sin1)*0.0212f + Mathf.Sin(sin2)*0.06f + Mathf.Sin(sin3)*0.054f;
		if (health > 0) {
			// The lerp factor is dt*8*goodCount, about 0.26 on a full 0.033 frame.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,pos.x + encroachment*direction + Mathf.Sin(sin3*Mathf.Sin(sin1))*(encroachment*0.05f + 0.05f),dt*8*goodCount),pos.y + yMod,pos.z);
		} else {
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,pos.x + encroachment*direction + Mathf.Sin(sin3*Mathf.Sin(sin1))*(encroachment*0.03f + 0.15f),dt*8*goodCount),pos.y + yMod+0.03f,pos.z);
		}
	}
}

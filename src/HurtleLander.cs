/*
 * Drives the falling lander. Each frame it moves the lander along its local up at speed and turns
 * it by rotateV, which Fire1 pushes one way and release pulls the other. At speed 25 or more the
 * lander heats up. Objects spawn ahead every few seconds into collideables, each paired with an
 * arrow at the same index in arrows; a hit shows labels and slows the lander. Holding full heat
 * for 3 s shows the jettison button. Jettison ejects a crew member and cools the lander, and
 * losing the last one or reaching the ground starts the white fade.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HurtleLander : MonoBehaviour {
	public ParticleEmitter sparkleEmitter;
	public ParticleEmitter flameEmitter;
	public ParticleEmitter destructionEmitter;
	public ParticleEmitter explosionEmitter;
	public ParticleEmitter explosionEmitter2;
	public ParticleEmitter debriEmitter;
	public ParticleEmitter emitter;
	public ParticleEmitter cloudSystem1;
	public ParticleEmitter cloudSystem2;
	public int crewMembersLeft = 4;
	public Texture[] heatStages;
	public float heat = 0f;
	/// <summary>
	/// Starts negative, so steering response stays at zero for 5.5 s. Holding Fire1 makes it grow
	/// eight times faster.
	/// </summary>
	protected float moveMentM = -5.5f;
	public FollowCamera followCamera;
	public JettisonCrewMember jettisonCrewMember;
	public float speed = 20;
	/// <summary>
	/// Seconds at full heat; reset whenever speed is below 25.
	/// </summary>
	protected float heatTime = 0;
	public JettisonButton jetticonButton;
	public FlickerFader[] bloodStains;
	public BonusText bonusText;
	public InfoText altitudeText;
	protected bool spaceIsDown = false;
	protected float rotateV = 0f;
	public Camera arrowCamera;
	public FireBall fireBall;
	public Collideable[] objects;
	/// <summary>
	/// Index-aligned with arrows: every add and remove changes both lists together.
	/// </summary>
	protected List<Collideable> collideables;
	public Transform arrowPrefab;
	protected List<Transform> arrows;
	protected float lastAltitude = 10000f;
	public Transform[] cloudBasePrefab;
	public AudioClip[] explosionSounds;
	public AudioClip chargeSound;
	
	private float steeringSin1;
	private float steeringSin2;
	private float steeringSin1I;
	/// <summary>
	/// 0 with a full crew and 1 - left/4 after a loss, for example 0.5 with 2 left. It scales the
	/// steering wobble and the Lerp factor.
	/// </summary>
	private float steeringSinM;
	
	/// <summary>
	/// Static, so it carries across scenes. It sets the starting speed (20 - 2 × coolness) and
	/// slows heating, and landing resets it to 1.
	/// </summary>
	public static float coolness = 1f;
	
	/// <summary>
	/// Set to 0.5 s by Jettison. While positive, the collision and arrow loop is skipped.
	/// </summary>
	private float collisionDelay=0f;
	
	void Start () {
		speed=20-coolness*2f;
		collideables = new List<Collideable>();
		arrows = new List<Transform>();
		sound = Sound.GetInstance();
	}
	
	private Sound sound;
	
	/// <summary>
	/// Resets steering, speed and heat. It then launches a crew member along the lander's up at 42
	/// (speed 10 + 32) and registers its Collideable with an arrow, so it can be hit like a spawned
	/// object.
	/// </summary>
	public void Jettison() {
		rotateV = 0;
		moveMentM = 0;
		speed = 10;
		heat = 0;
		JettisonCrewMember j = Instantiate (jettisonCrewMember) as JettisonCrewMember;
		Collideable c = j.gameObject.GetComponent<Collideable>();
		if(c!=null) {
			switch(crewMembersLeft-1) {
			case 0: c.bonusText = "STEVE THE ENGINEER"; break;
			case 1: c.bonusText = "MARK THE COFFEE OPERATOR"; break;
			case 3: c.bonusText = "JAMES THE NAVIGATOR"; break;
			default: c.bonusText = "JEFF THE PILOT"; break;
			}
			Debug.Log ("Exit ! "+c.bonusText);
			collideables.Add(c);
			Transform arrow = Instantiate(arrowPrefab) as Transform;
			arrows.Add(arrow);
			arrow.transform.parent = arrowCamera.transform;
		}
		Vector3 speedV = transform.TransformDirection(Vector3.up) * (speed + 32);
		collisionDelay = 0.5f;
		j.Jettison(speedV.x,speedV.y,transform.position-Vector3.forward*2);
		crewMembersLeft--;
		// The last crew member triggers explosions and the fade to the next scene after 1 s. It
		// also hides the lander and its effects and restores the time scale, which the J key or
		// full heat may have lowered.
		if(crewMembersLeft<=0) {
			explosionEmitter.transform.position = transform.position - Vector3.forward;
			explosionEmitter.Emit(300);
			explosionEmitter2.transform.position = transform.position -
				 Vector3.forward * 2;
			explosionEmitter2.Emit(300);
			
			sparkleEmitter.Emit (200);
			FaderWhite.nextScene = "ShipScene";
			FaderWhite.Fade(1.0f);
			
			sound = Sound.GetInstance();
			sound.PlaySoundEffect(explosionSounds, 0.6f);
			
		gameObject.active = false;
		flameEmitter.emit = false;
		destructionEmitter.emit = false;
		fireBall.gameObject.active = false;
			Time.timeScale = 1;
		} else {
			steeringSinM = (1-(float)crewMembersLeft/4)*1f;
		}
	}
	
	void Update () {
		// Frame time is capped at 0.033 s, so one long frame cannot jump the lander.
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		if(heat<1) {
			Time.timeScale = Mathf.Clamp(Time.timeScale+dt*2,0.1f,1);
		}
		
		// At speed 30 and heat 0.5, the level is 0.001 + 0.03 + 0.15 = 0.181.
		sound.StartCharge(chargeSound,0.001f + Mathf.Clamp((speed-24)/200f,0,0.1f) + heat*0.3f);
		
		// Altitude reaches 0 at y = -1000. The readout turns green while falling and orange-red
		// otherwise.
		float altitude = 10000+transform.position.y*10f;
		if(altitude < lastAltitude) {
			altitudeText.ChangeColor(new Color(0,1,0.2f,1),dt);
		} else {
			altitudeText.ChangeColor(new Color(1,0.2f,0,1),dt);
		}
		altitudeText.SetText("ALTITUDE "+Mathf.RoundToInt(altitude));
		moveMentM += dt;
		float accSpeedControl = Mathf.Clamp (moveMentM * 0.1f,0f,1f);
		// Heating, spawning, steering and landing run only while the last altitude was positive.
		if(lastAltitude>0) {
		 
		lastAltitude = altitude;
		// Below 25 the lander cools and speeds up. For example, at speed 22 fireBall.heat is 32 ×
		// 0.56 / 25 ≈ 0.72 and the destruction emitter emits 40.
		if(speed < 25) {
			heat = Mathf.Clamp (heat - dt*2,0,1f);
			speed += dt*1f;
			if(speed < 19)
				speed += dt*5;
			fireBall.heat = (speed+10) * 0.56f / 25f;
			if(speed > 20) {
				destructionEmitter.minEmission = 100 * (speed - 20)/5;
				destructionEmitter.maxEmission = 100 * (speed - 20)/5;
				destructionEmitter.emit = true;
			} else {
				destructionEmitter.emit = false;
			}
		flameEmitter.localVelocity = new Vector3(0,-10-speed,0);
		flameEmitter.rndVelocity = new Vector3(3,-(10+speed)*0.8f,0);
		followCamera.shake = 0;
		heatTime = 0f;
		} else {
			// With coolness 1, heat rises 0.27 per second and reaches 1 in about 3.7 s. Speed
			// keeps climbing until a hit or a jettison lowers it.
			heat = Mathf.Clamp (heat + dt*(0.3f*(1f - coolness * 0.1f)),0,1f);
			followCamera.shake += dt * 0.7f;
			if(heat > 0.8f)
				followCamera.shake = Mathf.Clamp(followCamera.shake + dt * 1.3f,0.7f,1.5f);
			else if(heat > 0.5f)
				followCamera.shake = Mathf.Clamp(followCamera.shake + dt * 1.2f,0.1f,0.7f);
			else
				followCamera.shake += dt * 0.7f;

			speed += dt*2f;
		fireBall.heat = 1f;
		destructionEmitter.minEmission = 150;
		destructionEmitter.maxEmission = 150;
		destructionEmitter.emit = true;
		flameEmitter.localVelocity = new Vector3(0,-10-speed,0);
		flameEmitter.rndVelocity = new Vector3(3,-25,0);
			// MakeActive is sent once, on the frame heatTime first passes 3. After that, each
			// frame forces a 0.02 time scale until heat drops.
			if(heat>=1) {
				if(heatTime>3) {
					Time.timeScale = 0.02f;
					jetticonButton.gameObject.SetActiveRecursively(true);
					heatTime += dt;
				} else {
					heatTime += dt;
					if(heatTime>3) {
						jetticonButton.gameObject.SetActiveRecursively(true);
						jetticonButton.SendMessage("MakeActive");
					}
				}
			}
		}
		debriEmitter.localVelocity = new Vector3(0,-speed,0);
		
		// With 4 stages, heat 0.5 gives index floor(1.5) = 1; only heat exactly 1 reaches the last
		// stage.
		int heatTextureIndex = (int)Mathf.Floor(heat * (heatStages.Length-1));
		renderer.material.mainTexture = heatStages[heatTextureIndex];
		
		if(Input.GetKeyDown(KeyCode.J)) {
			Time.timeScale = 0.1f;
			Jettison();
		}
		if(Input.GetKeyDown(KeyCode.F)) {
			speed = 25;
		}
		if(Input.GetKeyDown(KeyCode.H)) {
			speed = 12;
		}
		if(Input.GetKeyDown(KeyCode.G)) {
			speed = 20;
		}
		if(Input.GetKeyDown(KeyCode.D)) {
			transform.position = new Vector3(0,-900,transform.position.z);
		}
		if (Input.GetButtonDown("Fire1")) {
			spaceIsDown = true;
		}
		if (Input.GetButtonUp("Fire1")) {
			spaceIsDown = false;
		}
		
		// Two sines, scaled by steeringSinM, wobble the steering target; with a full crew the
		// wobble is zero.
		steeringSin1I += dt * 2.23f;
		steeringSin1 += dt * 12.0f * steeringSinM * steeringSinM + dt * Mathf.Sin(steeringSin1I);
		steeringSin2 += dt * 1.1f + steeringSinM * 3 * dt;
		
		float rotateAdd = (Mathf.Sin(steeringSin1)*150+Mathf.Sin(steeringSin2)*200) * steeringSinM;
		
		
		// Any crew loss pushes the Lerp factor to at least 1, and since Mathf.Lerp clamps its
		// factor, rotateV snaps straight to the wobbling target.
		if(spaceIsDown) {
			moveMentM += dt * 7f;
			rotateV = Mathf.Lerp (rotateV, 220 * (1-steeringSinM * 0.3f) + rotateAdd, dt * 20f * accSpeedControl + 12 * steeringSinM);
		} else {
			rotateV = Mathf.Lerp (rotateV, -120 * (1-steeringSinM * 0.2f) + rotateAdd, dt * 6f * accSpeedControl + 20f * steeringSinM);
		}		
		
		collideableCounter -= dt;
		if(collideableCounter <= 0) {
			// The gap is 2 to 4 s, and multiplying two random values skews it toward 2.
			collideableCounter = 2+Random.value*2*Random.value;
			SpawnCollideable();
		}
		
		transform.Rotate(0,0,rotateV*dt,Space.Self);
		
		// Lays 30 clouds across 80 units below the lander and lets the camera coast. It then
		// passes the angle and 0.4 × speed to CrashLander and fades to CrashLand.
		if(altitude < 0 || transform.position.y - speed*dt < -1000) {
			for(int i=0;i<30;i++) {
					Instantiate (cloudBasePrefab[Random.Range(0,cloudBasePrefab.Length)],
				      new Vector3(transform.position.x - 40 + i * 80f/30f + Random.value*2,
			                  transform.position.y - 74 + Random.value*54,-3),Quaternion.identity);
			}
			
			cloudSystem1.minEmission = 45;
			cloudSystem1.maxEmission = 50;
			cloudSystem2.minEmission = 65;
			cloudSystem2.maxEmission = 80;
			followCamera.StopFollowing();
			FaderWhite.nextScene = "CrashLand";
			CrashLander.launchAngle = transform.eulerAngles.z;
			CrashLander.launchSpeed = speed * 0.4f;
			coolness = 1f;
			FaderWhite.Fade(1.0f);
		}
		}
		transform.Translate(Vector3.up*dt*speed,Space.Self);
		
		// Each object is checked by 2D distance: within 1 + size it is hit, otherwise it may get
		// an edge arrow.
		if(collisionDelay <= 0) {
		for(int i=0;i<collideables.Count;i++) {
			if(collideables[i]!=null) {
				float x = collideables[i].transform.position.x - transform.position.x;
				float y = collideables[i].transform.position.y - transform.position.y;
				float dist = new Vector2(x,y).magnitude;
				if(dist < 1 + collideables[i].size) {
					
					// Removes the object and its same-index arrow, and steps i back so the shifted
					// entry is still checked. Speed drops by 4 within 10 to 23, so 26 becomes 22.
					collideables[i].Kill();
					sound = Sound.GetInstance();
					sound.PlaySoundEffect(explosionSounds,0.4f);
					BonusText bt = Instantiate (bonusText) as BonusText;
					bt.transform.position = collideables[i].transform.position + Vector3.up * 0.37f - Vector3.forward *8;
					bt.SetText (collideables[i].bonusText);
					bt = Instantiate (bonusText) as BonusText;
					bt.transform.position = collideables[i].transform.position - Vector3.up * 0.37f - Vector3.forward *8;
					bt.SetText (string.Empty + collideables[i].score);
					
					arrows[i].gameObject.active = false;
					arrows.Remove(arrows[i]);
					collideables.Remove(collideables[i]);
					i--;
					
					sparkleEmitter.Emit(30);
					for(int j=0;j<bloodStains.Length;j++) {
						if(!bloodStains[j].gameObject.active) {
							bloodStains[j].Restart();
							break;
						}
					}
					speed = Mathf.Clamp(speed-4,10,23);
				} else {
					// For example, at speed 20 arrows show for objects up to 140 units away.
					if(dist > 5 && dist < speed * 7) {
						
						Vector2 screenCoor = Vector2.zero;
						Vector2 screenCoor2 = Vector2.zero;
						
							// FindIntersect gets the object direction and a side line and a top or
							// bottom line, each 20 pixels inside the edge. The smaller non-zero
							// result is converted to a position for the arrow camera.
							if(x>0) {
								FindIntersect(
									new Vector2(0,0),
									new Vector2(0 + x * 100000,0 + y * 100000),
									new Vector3(Screen.width/2-20,-10000),
									new Vector3(Screen.width/2-20,10000),
									ref screenCoor);
							} else {
								FindIntersect(
									new Vector2(0,0),
									new Vector2(0 + x * 100000,0 + y * 100000),
									new Vector3(-Screen.width/2+20,-10000),
									new Vector3(-Screen.width/2+20,10000),
									ref screenCoor);
							}
							
							if(y>0) {
								FindIntersect(
									new Vector2(0,0),
									new Vector2(0 + x * 100000,0 + y * 100000),
									new Vector3(-10000,Screen.height/2-20),
									new Vector3(10000,Screen.height/2-20),
									ref screenCoor2);							
							} else {
								FindIntersect(
									new Vector2(0,0),
									new Vector2(0 + x * 100000,0 + y * 100000),
									new Vector3(-10000,-Screen.height/2+20),
									new Vector3(10000,-Screen.height/2+20),
									ref screenCoor2);							
							}
						
						if(screenCoor.magnitude > 0 && screenCoor.magnitude < screenCoor2.magnitude) {
							arrows[i].localPosition = arrowCamera.ScreenToWorldPoint(
								new Vector3(Screen.width/2+screenCoor.x, Screen.height/2+screenCoor.y,
								3));
							arrows[i].gameObject.active = true;
						} else if(screenCoor2.magnitude > 0) {
							arrows[i].localPosition = arrowCamera.ScreenToWorldPoint(
								new Vector3(Screen.width/2+screenCoor2.x, Screen.height/2+screenCoor2.y,
								3));
							arrows[i].gameObject.active = true;
						} else {
							arrows[i].gameObject.active = false;
						}
						// At speed 20 and distance 100, the scale is 0.06 + 100/200 = 0.56.
						arrows[i].localScale = Vector3.one * (0.06f
							+(speed*10-dist)/(speed*10f));
						float angle = Mathf.Atan2(y,-x);
						arrows[i].eulerAngles = new Vector3(0,0,-angle*180f/Mathf.PI-90);
					} else {
						arrows[i].gameObject.active = false;
					}
				}
			}
		}
	 } else {
			collisionDelay -= dt;
	}
	}
	
	private float collideableCounter = 3.1f;
	/// <summary>
	/// Places a random prefab about five speed-lengths along the lander's up, plus a random offset
	/// of up to speed on each axis. It adds a matching arrow to keep both lists aligned.
	/// </summary>
	private void SpawnCollideable() {
		float c = Random.value * 100;
		Collideable collidable = Instantiate(objects[Random.Range(0,objects.Length)]) as Collideable;
		collideables.Add(collidable);
		float x = transform.position.x +transform.TransformDirection(Vector3.up).x * speed * 5 + Random.value*speed;
		float y = transform.position.y +transform.TransformDirection(Vector3.up).y * speed * 5 + Random.value*speed;
		collidable.transform.position = new Vector3(x,y,-1);
		
		Transform arrow = Instantiate(arrowPrefab) as Transform;
		arrows.Add(arrow);
		arrow.transform.parent = arrowCamera.transform;
	}
}

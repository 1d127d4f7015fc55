/*
 * Flies a ship over scrolling terrain stored only in a procedural texture: Update integrates
 * position (x, y) and velocity (xI, yI) with a timestep clamped to 0.033 s, and every ground
 * height, slope and crater is read from or written to that texture's pixels. ItterateGroundHeight
 * advances three sine phases, CalculateGroundHeight turns them into a surface row and DrawGround
 * paints each column. StartGroundGeneration must fill the texture before any query, and
 * RunGroundGeneration shifts it as the ship advances. Update also spawns and culls clouds and
 * targets, handles thrust, bounces, slope sliding and hits, and ends in a self-destruct that fades
 * to the next scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrashLander : MonoBehaviour
{
	/// <summary>
	/// Read by Start for the initial heading in degrees and the speed.
	/// </summary>
	public static float launchSpeed = 4f;
	public static float launchAngle = 250f;
	
	public float x;
	public float y;
	public float xI;
	public float yI;
	bool spaceIsDown;
	public GameObject flame;
	
	public ParticleEmitter sparkleEmitter;
	public ParticleEmitter flameEmitter;
	public ParticleEmitter explosionEmitter;
	public ParticleEmitter emitter;
	public ParticleEmitter goreExplosion;
	
	public JumpOut alien1;
	public Fader faderBlack;
	public JumpOut alien2;
	Sprite sprite;
	public BonusText bonusText;
	
	float spaceDelay;
	
	public Collideable[ ] objects;
	public Collideable[ ] closeObjects;
	/// <summary>
	/// Spawned targets; null entries are pruned and any more than 13 units behind are destroyed.
	/// </summary>
	List< Collideable > collideables;
	
	public Collideable[ ] farObjects;
	public Transform[ ] cloudBasePrefab;
	public List< Transform > clouds;
	
	public Collideable[ ] buildings;
	
	bool crashedAlready;
	
	float frameRate = 1f/10f;
	
	/// <summary>
	/// Raised by 0.03 per second up to 1, so terrain amplitude starts flat and peaks after about 33
	/// seconds.
	/// </summary>
	float heightScale = 0.3f;
	float startHeight = 15;
	float t = 0.033f;
	
	float counter;
	float xDistTravelled;
	
	public Texture2D groundTextureProcedural;
	
	public Transform groundTransform;
	float lastGroundX = 0;
	float groundSin1;
	float groundSin2;
	float groundSin1I;
	float groundSin2I;
	float groundSin3;
	float grassSin;
	float selfDestructTimer;
	int selfDestructFrame;
	/// <summary>
	/// The first two impacts explode and rebound; later contacts slide.
	/// </summary>
	int explodes = 0;
	bool touchingGround;
	//ship state, alternates between sine, triangle and jagged
	float stateCounter;
	/// <summary>
	/// Terrain mode 0, 1 or 2 selecting ItterateGroundHeight's rates.
	/// </summary>
	int state;
	
	Sound sound;
	public AudioClip[ ] explosionSounds;
	public AudioClip[ ] gibSounds;
	public AudioClip[ ] deathSounds;
	public AudioClip swooshSound;
	public AudioClip grindSound;
	
	void Start ()
	{
		sound = Sound.GetInstance();
		//copy flight settings from title
		if(launchAngle < 180)
		{
			// Angles below 180 are negated, so 30 becomes -30.
			CrashLander.launchAngle = -CrashLander.launchAngle;
		}
		sprite = gameObject.GetComponent( typeof( Sprite ) ) as Sprite;
		groundSin1 = Random.value*3;
		groundSin2 = Random.value*5;
		groundSin3 = Random.value*5;
		groundSin1I = Random.value;
		collideables = new List<Collideable>();
		y = startHeight;
		clouds = new List<Transform>();
		//create some clouds
		for(int i = 0; i < 25; i++)
		{
			Transform g = Instantiate(this.cloudBasePrefab[Random.Range(0,this.cloudBasePrefab.Length)], new Vector3(x -20 + i*40f/25f + Random.value*2, startHeight -6 + Random.value*6, -3), Quaternion.identity) as Transform;
			clouds.Add(g);
		}
		
		transform.eulerAngles = new Vector3( 0, 0, launchAngle );
		// Rotating up by the launch angle gives the heading; launchSpeed 4 yields speed 4.1.
		Vector3 v = transform.TransformDirection(Vector3.up * (0.1f + launchSpeed));
		xI = v.x;
		yI = v.y;
		float ratio = Random.value * 60;
		collideables = new List< Collideable >();
		
		// Must run before Update queries heights.
		StartGroundGeneration();
	
	}

	void Update( )
	{
		t = Mathf.Clamp(Time.deltaTime, 0f, 0.033f);
		heightScale = Mathf.Clamp(heightScale + 0.03f*t, 0f, 1f);
		x += xI * t;
		y += yI * t;
		
		transform.position = new Vector3(x,y,-0.1f);
		// ship flight behaviours
		// ---
		stateCounter += t;
		if(stateCounter > 3f)
		{
			// The negative reset delays the next mode change by 3 to 5 seconds, less in modes 1
			// and 2, where generating columns also adds to stateCounter.
			state = (state+1)%3;
			stateCounter = -Random.value*2f;
		}
		
		//ground generation
		RunGroundGeneration();
		
		//create clouds
		if(x - xDistTravelled > 1)
		{
			// One unit is consumed per frame, so crossing several units in one frame is caught up
			// over later frames.
			xDistTravelled += 1;
			for(int i = 0 ; i < 1; i++)
			{	
				Transform g = Instantiate(cloudBasePrefab[Random.Range(0,cloudBasePrefab.Length)], new Vector3(x + 16 + i + Random.value*2, startHeight -6 + Random.value*6, -3), Quaternion.identity) as Transform;
				clouds.Add(g);
			}
			//check for offscreen clouds to destroy
			for (int i = 0 ; i < clouds.Count; i++)
			{
				Vector3 p = clouds[i].position;
				if(p.x < x - 13)
				{
					Destroy(clouds[i].gameObject);
					clouds.RemoveAt(i);
					i--;
				}
			}
			// Each of the two rolls below spawns this far-object type with a 20% chance.
			Collideable collider = farObjects[UnityEngine.Random.Range(0,farObjects.Length)];
			if(UnityEngine.Random.value > 0.8f)
			{
				Collideable c1 = GameObject.Instantiate(collider) as Collideable;
				this.collideables.Add(c1);
				float xPos = x + 5.3f;
				float yPos = GetGroundHeightAt(220) + 3.05f + Random.value*3;
				c1.transform.position = new Vector3(xPos	,		yPos, 		-2);
			}
			
			if(UnityEngine.Random.value > 0.8f)
			{
				Collideable c1 = GameObject.Instantiate(collider) as Collideable;
				this.collideables.Add(c1);
				float xPos = x + 5.3f;
				float yPos = GetGroundHeightAt(220) + 3.05f + Random.value*8;
				c1.transform.position = new Vector3(xPos	,		yPos, 		-2);
			}
			
			
			
			
			Vector2 groundVector = Vector2.zero;
			collider = objects[UnityEngine.Random.Range(0,objects.Length)];
			float angle = GetGroundAngleAt(248, ref groundVector);
			// Ground targets spawn only where the sampled slope is under 0.12 radians in
			// magnitude.
			if(Mathf.Abs(angle) < 0.12f || (collider.xSize < 0.25f && Mathf.Abs(angle) < 0.06f))
			{
				Collideable c = GameObject.Instantiate(collider) as Collideable;
				this.collideables.Add(c);
				float xPos = x + 4.87f;
				float yPos = GetGroundHeightAt(248);
				c.transform.position = new Vector3(xPos	,		yPos		,	-2);
			}
			
			for(int i = 0; i < collideables.Count; i++)
			{
				if(collideables[i] == null)
				{
					collideables.RemoveAt(i);
					i--;
				}
				else if(collideables[i].transform.position.x < x - 13)
				{
					Destroy(collideables[i].gameObject);
					collideables.RemoveAt(i);
					i--;
				}
			}
		}
		//do some angle stuff for script and rotation
		//----
		float oppAngle = Mathf.Atan2 (-yI, xI);
		// Atan2(-yI, xI) is 0 moving right and positive when descending; the -90 degrees turns the
		// sprite's up axis along the velocity.
		transform.eulerAngles = new Vector3( 0f, 0f, -oppAngle * (180f / Mathf.PI) - 90);
		//----
		
		if(Input.GetButtonDown("Fire1"))
		{
			spaceIsDown = true;
		}
		if(Input.GetButtonUp("Fire1"))
		{
			spaceIsDown = false;
		}
		
		if(Input.GetKeyDown(KeyCode.M))
		{
			xI += 2;
		}
		if(Input.GetKeyDown(KeyCode.N))
		{
			xI *= 0.5f;
		}
		Vector3 v = new Vector3(xI, yI, 0);
		
		if(spaceIsDown)
		{
			flame.active = true;
			if(!touchingGround)
			{
			// Airborne thrust accelerates the ship downward at 20 units per second squared; on the
			// ground only gravity applies.
			yI -= 20*t;
			counter += t;
			if(counter > frameRate)
			{
				counter -= frameRate;
				emitter.Emit(1);
					flameEmitter.Emit(1);
			}
			flame.active = true;
			}
			else
			{
				yI += -1.5f*t;
				flame.active = false;
			}
		}
		else
		{
			//trail effect when moving
			flame.active = false;
			yI += -1.5f*t;//moon gravity
			
			counter += t;
			// At speed 2.5 or more the threshold is zero or negative, so a trail particle is
			// emitted every frame.
			if(counter > frameRate - (v.magnitude*0.04f))
			{
				counter -= frameRate - (v.magnitude*0.04f);
				emitter.Emit(1);
			}
		}
		
		
		//drag on ground
		if(touchingGround)
		{
			// Below a horizontal speed of 0.4 both components also shrink by 2.9 × t, about 10%
			// per frame at t = 0.033.
			xI *= 1f-t*0.1f; 
			if (Mathf.Abs(xI) < 0.4f)
			{
				xI *= 1f-t*2.9f; 
				yI *= 1f-t*2.9f; 
			}
		}
		//drag
		else if(Mathf.Abs(xI) > 10f)
		{
			xI *= 1f-t*1; 
		}
		
		touchingGround = false;
		//destruction
		float grounded = GetGroundHeight();
		Vector2 groundVector1 = Vector2.zero;
		float groundAngle = GetGroundAngle(ref groundVector1);
		// Both angles use Atan2(-y, x), so ourAngle above groundAngle means the ship is heading
		// down more steeply than the slope.
		float ourAngle = GetAngle(xI, yI);
		
		// An impact is falling while below the surface, or diving into the slope within 0.1 units
		// above it.
		if((yI < 0 && y < grounded) ||
		(ourAngle > groundAngle && y < grounded+0.1f))
		{
			if(explodes < 2)
			{
				crashedAlready = true;
				yI *= -0.6f;
				xI *= 1.1f;
				ExplodeGround(x, 40);
				explosionEmitter.Emit(40);
				sound.PlaySoundEffect(explosionSounds, 0.3f);
				y = grounded;
				explodes++;
			}
			else
			{
				touchingGround = true;
				y = grounded;
				// Division binds first: ourAngle minus groundAngle times 2/π.
				float dif = ourAngle - groundAngle/(Mathf.PI/2);

				//moving up slope
				if(groundAngle + 1 < ourAngle && groundAngle < 0.2f && Mathf.Abs(groundAngle - ourAngle) > 0.3f)
				{
					float braking = 1-Mathf.Abs(dif)*0.2f;
					//moving up
					
					//bouncing effect
					if(yI < -10)
					{
						// A yI of -20 blasts 15 + 34 = 49 pixels and then keeps 30% of yI.
						ExplodeGround(
							x,
							15 +  Mathf.Clamp(-yI * 1.7f, 0, 100)
							);
						explosionEmitter.transform.position = transform.position - Vector3.up*0.3f;
						explosionEmitter.Emit((int)-yI);
						sound.PlaySoundEffect(explosionSounds, 0.1f);
						yI *= 1 - Mathf.Clamp(-yI * 0.1f, 0.1f, 0.7f);

					}
					xI *= 0.8f * braking;
					yI *= -0.5f * braking;
				}
				else if(xI > 0.1f)
				{
					//affect the forwards velocity by the angle
					
					

					Vector2 gVectorNorm = groundVector1.normalized;
					// Keeps the speed but turns it along the surface.
					groundVector1 = gVectorNorm*new Vector3(xI,yI, 0).magnitude;
					if(groundAngle < 0.1f)
					{
						groundVector1 *= 1 - (dif + 0.2f) * t * 1;
					}
					
					// Downhill speeds the ship up and uphill slows it: groundAngle 0.3 adds about
					// 7% at t = 0.033.
					groundVector1 *= 1 + (Mathf.Clamp(groundAngle*3, -2f, 2f))*0.8f * t*3;
					
					
					xI = groundVector1.x;
					yI = groundVector1.y;
					
					
				}
				else{
					// Zero xI is what lets the self-destruct below start.
					xI = 0;
				}
			}
		}
		else if (y < grounded)
		{
			// Reached only when below ground while rising and heading no more steeply down than
			// the slope.
			touchingGround = true;
			Vector2 groundVector = Vector2.zero;
			groundAngle = GetGroundAngle(ref groundVector);
			float dif = ourAngle - groundAngle/(Mathf.PI/2);
			Vector2 gVectorNorm = groundVector.normalized;
			groundVector = gVectorNorm*new Vector3(xI,yI, 0).magnitude;
			if(yI < groundVector.y)
			{
				groundVector *= 1 + (Mathf.Clamp(groundAngle*1.4f-0.3f, -2f, 2f))*0.8f * t*9;
				xI = groundVector.x*(1-Mathf.Clamp(dif*5, -2.4f, 0.3f) * t);
				yI = groundVector.y*(1-Mathf.Clamp(dif*5, -2.4f, 0.3f) * t);
			}
			else
			{
				Vector2 v2 = new Vector2(xI,yI) * (1 + (Mathf.Clamp(groundAngle*8f, -2f, 2f))*0.8f * t*3);
				xI = v2.x;
				yI = v2.y;
			}
			
			if(y < grounded)
			{
				y = grounded;
			}
		}

		if(y < grounded)
		{
			touchingGround = true;
			y = grounded;
		}
		
		float force = new Vector3(xI,yI,0).magnitude;
		if(touchingGround)
		{
			if(xI > 0.2f)
			{
				// The second argument rises from 0.06 at speed 5 to 0.16 from speed 29; pitch
				// follows the slope.
				sound.StartCharge(grindSound, 0.06f + Mathf.Clamp((force-5)/240, 0f, 0.1f));
				sound.charge.pitch = 1f + groundAngle*0.8f;
			}
		}
		else
		{
			//play swoop sound
			sound.StartCharge(swooshSound, Mathf.Clamp((force-10)/140, 0f, 0.1f));
			sound.charge.pitch = 1f + ourAngle*0.8f;
		}
		
		for(int i = 0; i < collideables.Count; i++)
		{
			if(collideables[ i ] != null && collideables[ i ].alive)
			{
				float xd = collideables[i].transform.position.x - this.x;
				float yd = collideables[i].transform.position.y - this.y;
				
				if(Mathf.Abs(xd) < collideables[ i ].xSize
					&& Mathf.Abs(yd) < collideables[ i ].ySize)
				{
					BonusText g = GameObject.Instantiate(this.bonusText) as BonusText;
					g.transform.position = collideables[ i ].transform.position + Vector3.up*0.15f;
					g.SetText(collideables[i].bonusText);
					g = GameObject.Instantiate(this.bonusText) as BonusText;
					g.transform.position = collideables[ i ].transform.position + Vector3.up*0.01f;
					g.SetText("" + collideables[ i ].score);
					collideables[ i ].Kill();
					// Each hit kicks the ship up by 2 and adds 1 to its horizontal speed in its
					// direction of travel.
					this.yI += 2f;
					this.xI += Mathf.Sign(this.xI) * 1f;
					this.xI *= 1f;
					//particles
					
					if(collideables[i].fleshy)
					{
						goreExplosion.transform.position = collideables[ i ].transform.position;
						goreExplosion.Emit(30);
						sound.PlaySoundEffect(gibSounds, 0.3f);
					}
					else
					{
						// Only non-fleshy targets within 3 units above the ground blast a crater.
						if(collideables[i].transform.position.y <= grounded + 3)
						{
						ExplodeGround(collideables[ i ].transform.position.x, 25);
						}
						explosionEmitter.transform.position = collideables[ i ].transform.position;
						explosionEmitter.Emit(30);
					}
					
					sparkleEmitter.transform.position = collideables[ i ].transform.position;
					sparkleEmitter.Emit(30);
					sound.PlaySoundEffect(explosionSounds, 0.3f);
				}
			}
		}
		// Re-read because craters from hits may have lowered the surface.
		grounded = GetGroundHeight();
		//set output
		transform.position = new Vector3(x,y,-0.1f);
		
		//do some angle stuff for script and rotation
		//----
		if(y < grounded)
		{
			touchingGround = true;
			y = grounded;
		}
		
		oppAngle = Mathf.Atan2 (-yI, xI);

		transform.eulerAngles = new Vector3( 0f, 0f, -oppAngle * (180f / Mathf.PI) - 90);
		//ground detection 

		if( (Mathf.Abs(grounded - y) < 0.02f) )
		{
			// Within 0.02 of the surface, rising or an uphill slope counts as contact; downhill
			// slopes over 0.1 radians always count as airborne.
			if(yI > 0f || groundAngle < 0)
			{
				touchingGround = true;
			}
		}
		if(groundAngle > 0.1f)
		{
			touchingGround = false;
		}


		//crash self destruction
		if(touchingGround || selfDestructTimer > 0)
		{
			//ship stuck or ship crashed

			if(xI == 0 || selfDestructTimer > 0)
			{
				//turn off ship
				//flash ship glow red/white, then maybe play alien animation
				if(selfDestructTimer < 3)
				{
					// Started by grounding with xI exactly 0, the timer then keeps running because
					// it is positive.
					selfDestructTimer += t;
					if(selfDestructTimer > 1f)
					{
						selfDestructFrame ++;
						// After 1 second the colour alternates every two frames.
						if(selfDestructFrame % 4 <= 1)
						{
							sprite.SetColor(new Color(2f,0,0.7f,1));
						}
						else
						{
							sprite.SetColor(new Color(2f,2f,0.3f,1));
						}
					}
					
					
					// True only on the frame the timer first reaches 3.
					if( selfDestructTimer >= 3)
					{
						explosionEmitter.rndVelocity = new Vector3(12,14,0);
						explosionEmitter.worldVelocity = new Vector3(0,5, 0);
						explosionEmitter.transform.position = transform.position;
						explosionEmitter.Emit(620);
						ExplodeGround(transform.position.x, 150);
						// ExplodeGround changes only CPU-side pixels, so Apply shows the crater
						// now.
						groundTextureProcedural.Apply();
						sprite.SetSize(0,0);
						
						sound.PlaySoundEffect(deathSounds, 0.45f);
						
						//alien properites
						grounded = GetGroundHeight();
						// Both jumpers leave from 2 units toward negative z, heading left and
						// right onto the ground height under the ship.
						alien1.Jump(transform.position - Vector3.forward*2 , -1, grounded);
						alien2.Jump(transform.position - Vector3.forward*2 , 1, grounded);
					}
					
					
				}
				else
				{
					//pass the time till restart
					selfDestructTimer += t;
					// Three seconds after the explosion the script disables itself and fades to
					// HighFive.
					if(selfDestructTimer > 6)
					{
						//game over, run high five
						this.enabled = false;
						faderBlack.gameObject.active = true;
						Fader.FadeSolid();
						Fader.nextScene = "HighFive";
					}
				}
			
			}
		}	
		
		
		

	}
	
	/// <summary>
	/// Returns 0 for rightward motion and π/4 for (1, -1).
	/// </summary>
	float GetAngle(float xD, float yD)
	{
		return Mathf.Atan2 (-yD, xD);
	}
	
	/// <summary>
	/// Paints transparent above the surface row, a green-blue strip 6 to 10 rows deep below it and
	/// soil beneath; the transparency is what the height scans find.
	/// </summary>
	void DrawGround(int i, int j, float groundHeight)
	{
		float offset = Mathf.Sin(grassSin)*2.0f;
		if(j < groundHeight-8 + offset)
		{
			if(j > groundHeight-8-24 + offset*2 )
			{
				float ratio = 1-(-j + groundHeight + offset*2)/32f;
				groundTextureProcedural.SetPixel(i, j, new Color(0.7f + ratio*0.2f,0.4f + ratio*0.2f,0,1));
			}
			else
			{
			groundTextureProcedural.SetPixel(i, j, new Color(0.7f,0.4f,0,1));
			}
		}
		else if(j < groundHeight)
		{
			float ratio = (groundHeight-j)/12.0f;
			groundTextureProcedural.SetPixel(i, j, new Color(0f,0.7f + ratio*0.2f,0.4f + ratio*0.2f,1));
		}
		else
		{
			groundTextureProcedural.SetPixel(i, j, new Color(0,0,0,0));
		}
	}
	
	/// <summary>
	/// One phase step per column, left to right, keeps the terrain continuous.
	/// </summary>
	void StartGroundGeneration()
	{
		for(int i = 0; i < groundTextureProcedural.width; i++)
		{
			ItterateGroundHeight();
			float groundHeight = CalculateGroundHeight();
			
			for(int j = 0; j < groundTextureProcedural.height; j += 1)
			{
				
				DrawGround(i, j, groundHeight);
				
			}
		}
		groundTextureProcedural.Apply();
	}


	/// <summary>
	/// Blends the rises across columns 251 to 259 (weight 0.7) and 253 to 257 (weight 0.3) around
	/// column 255.
	/// </summary>
	float GetGroundAngle(ref Vector2 groundVector)
	{
		//generated angle from sampling a lot of further points
		float gHeightLeft = GetGroundHeightAt(-4);
		float gHeightRight = GetGroundHeightAt(4);

		Vector2 d = new Vector2(0.25f/2f, gHeightRight);
		Vector2 c = new Vector2(-0.25f/2f, gHeightLeft);
		
		float gHeightLeft2 = GetGroundHeightAt(-2);
		float gHeightRight2 = GetGroundHeightAt(2);

		Vector2 d2 = new Vector2(0.125f/2f, gHeightRight2);
		Vector2 c2 = new Vector2(-0.125f/2f, gHeightLeft2); 
		
		groundVector = (d-c)*0.7f + (d2-c2)*0.3f;
		float angle = GetAngle(groundVector.x, groundVector.y);
		
		
		return angle;
	}
	
	float GetGroundAngleAt(int inc, ref Vector2 groundVector)
	{
		//generated angle from sampling a lot of further points
		float gHeightLeft = GetGroundHeightAt(-7+inc);
		float gHeightRight = GetGroundHeightAt(inc+7);

		Vector2 d = new Vector2(0.25f/2f*1.75f, gHeightRight);
		Vector2 c = new Vector2(-0.25f/2f*1.75f, gHeightLeft);
		
		float gHeightLeft2 = GetGroundHeightAt(-4+inc);
		float gHeightRight2 = GetGroundHeightAt(4+inc);

		Vector2 d2 = new Vector2(0.125f, gHeightRight2);
		Vector2 c2 = new Vector2(-0.125f, gHeightLeft2); 
		
		groundVector = (d-c)*0.7f + (d2-c2)*0.3f;
		float angle = GetAngle(groundVector.x, groundVector.y);
		
		
		return angle;
	}
	
	/// <summary>
	/// Scans upward for the first pixel with alpha under 0.5, mapping row i to -2.5 + i × 5/256, so
	/// row 128 gives 0; an opaque column gives 2.5.
	/// </summary>
	float GetGroundHeightAt(int inc)
	{
		for(int i = 0; i < groundTextureProcedural.height; i++)
		{
			if(groundTextureProcedural.GetPixel(255+inc, i).a < 0.5f)
			{
				return (-2.5f + (i/256f)*5f);
			}
		}
		return 2.5f;
	}
	
	int GetGroundRowAt(int inc)
	{
		for(int i = 0; i < groundTextureProcedural.height; i++)
		{
			if(groundTextureProcedural.GetPixel(255+inc, i).a < 0.5f)
			{
				return i;
			}
		}
		return 8;
	}
	
	float GetGroundHeight()
	{
		//range of image is -2.5 to 2.5
				
				float pos = ((x) - (groundTransform.transform.position.x));
				// 256 pixels span 5 units, so a ship 1 unit right of the ground transform samples
				// column 306.
				int pixelPos = (int) ((pos)*256f/5f);
				
		for(int i = 0; i < groundTextureProcedural.height; i++)
		{
			if(groundTextureProcedural.GetPixel(255+pixelPos, i).a < 0.5f)
			{
				return (-2.5f + (i/256f)*5f + 0.1f);
			}
		}
		return 2.5f;
		
	}
	
	/// <summary>
	/// Modes 1 and 2 add to stateCounter per generated column, shortening them when many columns
	/// are drawn.
	/// </summary>
	public void ItterateGroundHeight()
	{
		if(state == 0)
		{
			groundSin1I += 1f*t;
			groundSin1 += (0.82f + 1f*Mathf.Sin(groundSin1I))*t;
			groundSin2I += 1.27f*t;
			groundSin2 += (0.85f + 0.33f*Mathf.Sin(groundSin2I))*t;
			groundSin3 += (0.74f)*t;
		}
		else if(state == 1)
		{
			groundSin1I += 1f*t;
			groundSin1 += ( 0.44f*t + 0.28f*Mathf.Sin(groundSin1I)*t);
			groundSin2I += 0.68f*t;
			groundSin2 += (0.079f *t+ 0.12f*Mathf.Sin(groundSin2I)*t);
			groundSin3 += (0.07f)*t;
			
			stateCounter += Time.deltaTime;
		}
		else
		{
			groundSin1I += .7f *t;
			groundSin1 += (1.0f*t + 1.66f*Mathf.Sin(groundSin1I) * t);
			groundSin2I += 1.144f*t;
			groundSin2 += (1.41f *t+ 0.33f*Mathf.Sin(groundSin2I)*t);
			groundSin3 += 0.84f*t;
			stateCounter += t*3f;
		}
		grassSin += 24f*t; 
	}
	
	public float CalculateGroundHeight()
	{
		// Row 155 plus up to 94 × heightScale, so rows 61 to 249 at full scale.
		return  155 +
					Mathf.Sin(groundSin1)*30*heightScale + 
					Mathf.Sin(groundSin2)*40*heightScale +
					Mathf.Sin(groundSin3)*24*heightScale;
	}
	
	
	void RunGroundGeneration()
	{
		// 25.6 columns per unit moved: 0.5 units scrolls 12 columns.
		int groundIndex = (int)(((x-lastGroundX)/10f)*256.0f);
		if(groundIndex > 0)
		{			
			// The surviving columns are saved before new ones are drawn over the right edge; the
			// code assumes 512 by 256 pixels.
			Color[ ] pixelMap = 
				groundTextureProcedural.GetPixels(groundIndex, 0, 
			                                  512-groundIndex, 256, 
			                                  0);

			
			
			for(int i = 512-groundIndex; i < groundTextureProcedural.width; i++)
			{
				ItterateGroundHeight();
				float groundHeight = CalculateGroundHeight();
				
				for(int j = 0; j < groundTextureProcedural.height; j += 1)
				{
					DrawGround(i, j, groundHeight);
				}
				
				
				
			}
			groundTextureProcedural.SetPixels(0, 0, 512-groundIndex, 256, pixelMap, 0);
			
			groundTextureProcedural.Apply();
			
			
			// 10/512 equals 5/256, so the transform moves by exactly the shifted columns; the rest
			// stays in x - lastGroundX.
			float move = Mathf.Floor((x-lastGroundX)/10f*256.0f)*10f/512.0f;
				groundTransform.position = new Vector3(
				lastGroundX + move
				,0,-1);
			lastGroundX += move;

		}
	}

	/// <summary>
	/// Opaque pixels within range/2 of the surface point become transparent and a 3-pixel ring
	/// turns dark red; range 40 gives a 20-pixel hole.
	/// </summary>
	public void ExplodeGround(float xPos, float range)
	{
		float pos = xPos - (groundTransform.transform.position.x);
		int pixelPos = (int) ((pos)*256f/5f);
		int gPos = GetGroundRowAt(pixelPos);
		int startX = 255 + pixelPos;
		//circle explosion
		for(int i = (int) (startX - range/2) - 3;  i <= startX + (int)(range/2) + 3; i++)
		{
			for(int j = -(int) (range/2) - 3 +gPos; j < (int)(range/2) + 3 + gPos; j++)
			{
				if(j > 0 && j < groundTextureProcedural.height )
				{
						if(groundTextureProcedural.GetPixel(i, j).a > 0.5f)
						{
							// Pixel offsets from the crater centre, shadowing the ship's x and y.
							int x = startX - i;
							int y = gPos- j;
							float dist = Mathf.Sqrt(x*x + y*y);
							
							if(dist < range/2 + 3)
							{
								if( dist < range/2f  )
								{
									groundTextureProcedural.SetPixel(i, j, new Color(0.7f,0.4f,0,0));
								}
								else
								{
									groundTextureProcedural.SetPixel(i, j, 
									new Color(0.5f,0,0,1));
								}
							}
							
							
						}
					
						
					
				}
				
			}
		}
	}
	
	
}

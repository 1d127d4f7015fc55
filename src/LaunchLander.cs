/*
 * Builds rings of collectable objects around the origin in Awake, then switches its own object
 * tree off until something reactivates it. Start launches the lander from y = -11.5 along
 * launchAngle at a speed derived from launchSpeed, and clears objects near the launch point. Each
 * Update moves the lander with drag. Held Fire1 keeps a minimum speed; otherwise the lander is
 * pulled toward the origin. Hits on collideables spawn text, sound and a kick. Coming within 0.5
 * of the origin ends the flight with a fade to the Plummet scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LaunchLander : MonoBehaviour {
	
	public float x;
	public float y;
	
	public float xI;
	public float yI;
	
	protected bool spaceIsDown;
	
	public GameObject flame;
	protected float spaceDelay;
	
	public ParticleEmitter sparkleEmitter;
	public ParticleEmitter flameEmitter;
	public ParticleEmitter emitter;
	
	/// <summary>
	/// Static; read in Start and on every hit.
	/// </summary>
	public static float launchSpeed = 100.0f;
	public static float launchAngle = 30.0f;
	
	public BonusText bonusText;
	
	public Collideable[] objects;
	public Collideable[] closeObjects;
	
	protected List<Collideable> collideables;
	
	public Collideable[] farObjects;	
	public Collideable[] specialObjects;
	
	public AudioClip[] soundExplosions;
	public AudioClip[] soundLaunch;
	
	void Awake()
	{
		// Random angle from 0 to 60 degrees shared by every ring.
		float baseAngle = UnityEngine.Random.value * 60.0f;
		collideables = new List<Collideable>();
		int count = 15;		
		for(int i = 0; i < count; i++)
		{
			float rand = UnityEngine.Random.value * 100.0f;
			Collideable e = Instantiate( objects[ UnityEngine.Random.Range( 0, objects.Length ) ] ) as Collideable;
			collideables.Add(e);
			
			// The angle steps 800 to 900 degrees per index, and the radius shrinks from 4.5 at i =
			// 0 to about 2.27 at i = 14.
			float x = Mathf.Cos( ( baseAngle + i * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 1.5f + Mathf.Sqrt( (float)( count - i ) / count ) * 3.0f );
			float y = Mathf.Sin( ( baseAngle + i * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 1.5f + Mathf.Sqrt( (float)( count - i ) / count ) * 3.0f );
			
			e.transform.position = new Vector3( x, y, -1.0f );
			
			float anim = Mathf.Atan2( -y, x );			
			// Points local up away from the origin; at (1, 0) the angle is 0, so the -90 degree
			// rotation turns up onto +x.
			e.transform.eulerAngles = new Vector3( 0, 0, -anim * 180f / Mathf.PI - 90.0f );
		}
		
		count = 1;		
		for(int i = 0; i < count; i++)
		{
			float rand = UnityEngine.Random.value * 100.0f;
			Collideable e = Instantiate( specialObjects[ UnityEngine.Random.Range( 0, specialObjects.Length ) ] ) as Collideable;
			collideables.Add(e);
			
			// With one object, i is 0, so it sits at radius 2.5 on baseAngle.
			float x = Mathf.Cos( ( baseAngle + i * ( 840.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 1.5f + Mathf.Sqrt( (float)( count - i ) / count ) * 1.0f );
			float y = Mathf.Sin( ( baseAngle + i * ( 840.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 1.5f + Mathf.Sqrt( (float)( count - i ) / count ) * 1.0f );
			
			e.transform.position = new Vector3( x, y, -1.0f );
			
			float anim = Mathf.Atan2( -y, x );			
			e.transform.eulerAngles = new Vector3( 0, 0, -anim * 180f / Mathf.PI - 90.0f );
		}
		
		count = 5;		
		for(int j = 0; j < count; j++)
		{
			float rand = UnityEngine.Random.value * 100.0f;
			Collideable e = Instantiate( closeObjects[ UnityEngine.Random.Range( 0, closeObjects.Length ) ] ) as Collideable;
			collideables.Add(e);
			
			// The inner ring radius runs from 1.3 down to about 1.02.
			float x = Mathf.Cos( ( baseAngle + j * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 0.8f + Mathf.Sqrt( (float)( count - j ) / count ) * 0.5f );
			float y = Mathf.Sin( ( baseAngle + j * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 0.8f + Mathf.Sqrt( (float)( count - j ) / count ) * 0.5f );
			
			e.transform.position = new Vector3( x, y, -1.0f );
			
			float anim = Mathf.Atan2( -y, x );
						
			e.transform.eulerAngles = new Vector3( 0, 0, -anim * 180f / Mathf.PI - 90.0f );
		}
		
		count = 50;		
		for(int i = 0; i < count; i++)
		{
			float rand = UnityEngine.Random.value * 100.0f;
			Collideable e = Instantiate( farObjects[ UnityEngine.Random.Range( 0, farObjects.Length ) ] ) as Collideable;
			collideables.Add(e);
			
			// The outer ring radius runs from 7.3 down to about 5.15.
			float x = Mathf.Cos( ( baseAngle + i * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 4.8f + Mathf.Sqrt( (float)( count - i ) / count ) * 2.5f );
			float y = Mathf.Sin( ( baseAngle + i * ( 800.0f + rand ) ) * Mathf.PI / 180.0f ) * ( 4.8f + Mathf.Sqrt( (float)( count - i ) / count ) * 2.5f );
			
			e.transform.position = new Vector3( x, y, -1.0f );
			
			float anim = Mathf.Atan2( -y, x );
						
			e.transform.eulerAngles = new Vector3( 0, 0, -anim * 180f / Mathf.PI - 90.0f );
		}
		
		// The instantiated objects have no parent, so they stay active while the lander waits.
		gameObject.SetActiveRecursively(false);
	}

	// Use this for initialization
	void Start () {
		
		y = -11.5f;
		transform.position = new Vector3( x, y, 0 );
		transform.eulerAngles = new Vector3( 0, 0, launchAngle );
		
		// At the default launchSpeed of 100 this is 0.1 + 3 = 3.1 units per second along the
		// launch heading.
		Vector3 d = transform.TransformDirection( Vector3.up * ( 0.1f + launchSpeed * 0.03f ) );
		
		xI = d.x;
		yI = d.y;
		
		// Clears objects within 4 units of the launch point.
		for(int j = 0; j < collideables.Count; j++)
		{
			if( collideables[j] != null && collideables[j].alive ){
				float dX = collideables[j].transform.position.x - x;
				float dY = collideables[j].transform.position.y - y;
				var dn = new Vector2(dX, dY);
				float d2 = dn.magnitude;
				
				if( d2 < 4 )
					collideables[j].Kill();
			}
		}
		
		Sound sound = Sound.GetInstance();
		sound.PlaySoundEffect( soundLaunch, 0.3f );
	}
	
	
	protected float counter;
	protected float frameRate = 0.1f;
	
	// Update is called once per frame
	void Update () {
		
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
			
		x += xI * deltaTime;
		y += yI * deltaTime;
				
		// Drag of 0.365 per second.
		xI *= 1 - deltaTime * 0.365f;
		yI *= 1 - deltaTime * 0.365f;
		
		transform.position = new Vector3( x, y, -0.1f );
		
		float an = Mathf.Atan2( -yI, xI );
		// Same mapping as the placement code, so the nose points along the velocity.
		transform.eulerAngles = new Vector3( 0, 0, -an * 180f / Mathf.PI - 90.0f );
		
		
		// A press gives thrust until spaceDelay falls below 2, so 0.5 seconds, followed by a
		// 2-second wait before the next press is read.
		if( spaceDelay <= 0 ){
			if ( Input.GetButtonDown( "Fire1" ) ){
				spaceIsDown = true;
				spaceDelay = 2.5f;
			}
			
			if ( Input.GetButtonUp( "Fire1" ) ){
				spaceIsDown = false;
			}
		}else{
			spaceDelay -= deltaTime;
			
			if( spaceDelay < 2 )
			spaceIsDown = false;
		}
		
		Vector3 dir = new Vector3(xI,yI,0);
		
		if ( spaceIsDown ) {			
			flame.active = true;
			
			// At launchSpeed 100 this is 2.8; thrust lifts speed to at least this without changing
			// direction.
			float minAcc = 4.0f * ( launchSpeed * 0.007f );
			
			Vector3 nVec = new Vector3(xI,yI).normalized * Mathf.Max(minAcc,dir.magnitude);
			
			xI = nVec.x;
			yI = nVec.y;
			
			counter += deltaTime;
			// The emit interval shrinks with speed and reaches zero at speed 2.5, after which a
			// particle is emitted every frame.
			if ( counter > frameRate - dir.magnitude * 0.04f ) {
				counter -= frameRate - dir.magnitude * 0.04f;
				
				emitter.Emit(1);
				flameEmitter.Emit(1);
			}
		}else{
			
			flame.active = false;
			
			// Without thrust, a steady 5 units per second squared pulls toward the origin.
			var d = new Vector3(-x,-y,0);
			xI += d.x * deltaTime / d.magnitude * 5;
			yI += d.y * deltaTime / d.magnitude * 5;
			
			if(d.magnitude>14.5)
			{
				// Beyond 14.5 units an extra pull grows with distance cubed; at 15 units it is
				// about 3.4 per second squared.
				xI += d.x * deltaTime * d.sqrMagnitude * 0.001f;
				yI += d.y * deltaTime * d.sqrMagnitude * 0.001f;
			}
			
			counter += deltaTime;
			if ( counter > frameRate - dir.magnitude * 0.04f ) {
				counter -= frameRate - dir.magnitude * 0.04f;
				
				emitter.Emit(1);
			}
		}
		
		var dis = new Vector3(x,y,0);
		if( dis.magnitude < 0.5f )
		{
			enabled = false;
			Fader.nextScene = "Plummet";
			Fader.Fade();
		}
		
		
		for(int j = 0; j < collideables.Count; j++)
		{
			
			if( collideables[j] != null && collideables[j].alive ){
				float dX = collideables[j].transform.position.x - x;
				float dY = collideables[j].transform.position.y - y;
				var d2 = new Vector2(dX, dY);
				float dist = d2.magnitude;
				
				// A hit is any distance below the object's size.
				if( dist < collideables[j].size )
				{
					BonusText b;
					b = Instantiate( bonusText ) as BonusText;
					b.transform.position = collideables[j].transform.position + Vector3.up * 0.07f;
					b.SetText( collideables[j].bonusText );
					
					Sound sound = Sound.GetInstance();
					sound.PlaySoundEffect( soundExplosions, 0.4f );
					
					if( collideables[j].coolant ){
						b = Instantiate( bonusText ) as BonusText;
						b.transform.position = collideables[j].transform.position - Vector3.up * 0.07f;
						b.SetText( "COOLNESS" );
						// Coolant objects add to HurtleLander's static coolness count instead of
						// showing their score.
						HurtleLander.coolness ++;
					}else{
						b = Instantiate( bonusText ) as BonusText;
						b.transform.position = collideables[j].transform.position - Vector3.up * 0.07f;
						b.SetText( "" + collideables[j].score );
					}
					
					collideables[j].Kill();
					
					Vector3 d = new Vector3(x,y,0);
					
					// Pushes outward from the origin; at launchSpeed 100 and radius 4 the push is
					// 0.05 × 1.5 × 1.2 = 0.09.
					xI += d.x / d.magnitude * 0.05f * ( 1.0f + launchSpeed / 200.0f ) * ( 1.0f + d.magnitude * 0.05f );
					yI += d.y / d.magnitude * 0.05f * ( 1.0f + launchSpeed / 200.0f ) * ( 1.0f + d.magnitude * 0.05f );
					
					// Chooses which tangent the sideways push follows; launch angles above 180 use
					// the other side.
					int ro = ( launchAngle > 180.0f ) ? 1 : -1;
					
					float a = Mathf.Atan2( d.y, -d.x );
					transform.eulerAngles = new Vector3( 0, 0, -a * 180f / Mathf.PI + 90 * ro );
					Vector3 s = transform.TransformDirection( Vector3.left );
					
					// The sideways push along the turned left axis is about 1.08 at launchSpeed
					// 100 and radius 4.
					xI += s.x * 0.45f * ( 1.0f + launchSpeed / 300.0f ) * ( 1.0f + d.magnitude * 0.2f );
					yI += s.y * 0.45f * ( 1.0f + launchSpeed / 300.0f ) * ( 1.0f + d.magnitude * 0.2f );
					
					a = Mathf.Atan2( -yI, xI );
					// Realigns the nose with the new velocity.
					transform.eulerAngles = new Vector3( 0, 0, -a * 180f / Mathf.PI - 90.0f );
					
					sparkleEmitter.Emit( 30 );
				}
			}
		}
	}
}

/*
 * Animates one alien from a sprite sheet through a small state machine. Respawn plays an intro
 * strip and then Idle loops, random blinks interrupt Idle, and Talk shows a speech bubble with
 * chattering sounds. Update advances one animation frame each time the clamped time accumulator
 * passes frameRate. Each timed state returns to Idle once frame exceeds its limit. Cells are 32
 * pixels wide, and alienNumber shifts every row by 64 pixels so each alien reads its own band of
 * the sheet.
 */
using UnityEngine;

public enum AlienActions {
	Respawn, Idle, Blink1, Blink2, Talk
}
	
public class Alien : MonoBehaviour {
	
	protected float counter;
	public int frame = 0;
	protected Sprite sprite;
	/// <summary>
	/// About 15 animation frames per second.
	/// </summary>
	protected float frameRate = 0.0667f;
	public AlienActions actionType = AlienActions.Respawn;
	
	public int alienNumber;
	
	protected int actionFrames;
	
	public SpeechText speechText;
	public SpeechText otherSpeechText;
	
	public AudioClip[] speech;
	
	protected float speechTime;
	
	/// <summary>
	/// Grows only while Idle; Idle seeds it negative so blinks come at random intervals.
	/// </summary>
	protected float blinkCounter;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<Sprite>();
		Respawn();
	}
	
	
	void Respawn()
	{
		// Row 192 holds the respawn strip, while the other states use row 64, both offset by this
		// alien's band.
		sprite.SetLowerLeftPixel( 0 * 32, 192 + alienNumber * 64 );
		actionType = AlienActions.Respawn;
	}
	
	public void Idle(){
		blinkCounter = -UnityEngine.Random.value*3;
		frame = 0;
		
		// PingPong(frame, 4) minus 1, clamped to 0..2, maps frames 0 to 8 onto columns
		// 0,0,1,2,2,2,1,0,0.
		int f2 = (int)Mathf.Clamp( Mathf.PingPong( frame, 4 ) - 1, 0, 2 );
		sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
		actionType = AlienActions.Idle;
	}
	
	public void Blink(){
		
		frame = 0;
		actionFrames = 7;
		
		if( UnityEngine.Random.value < 0.84f )
		{
			int f2 = 6;
			sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
			actionType = AlienActions.Blink1;
		}else{
			int f2 = 2 * 7;
			sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
			actionType = AlienActions.Blink2;
		}
	}
	
	public void Talk( string s ){
		
		actionType = AlienActions.Talk;
		
		// A 10-character line gives 6 + 6 = 12 frames, about 0.8 seconds.
		actionFrames = 6 + (int)(s.Length*0.6f);
		frame = 0;
		
		int f2 = 10;
		sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
		
		speechText.SetText( s, 2.2f );
		counter = 0;
		// Each channel is r1*r2*3-2 for two random values, so it lies between -2 and 1 and is
		// mostly negative.
		speechText.SetColor( Color.black + new Color( UnityEngine.Random.value * UnityEngine.Random.value * 3 - 2, UnityEngine.Random.value * UnityEngine.Random.value * 3 - 2, UnityEngine.Random.value * UnityEngine.Random.value * 3 - 2, 1 ) );
		
		otherSpeechText.gameObject.SetActiveRecursively( false );
	}
	
	// Update is called once per frame
	void Update () {
		
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
		
		counter += deltaTime;
		
		if( actionType == AlienActions.Idle ){
			blinkCounter += deltaTime;
		}else if ( actionType == AlienActions.Talk ){
			speechTime -= deltaTime;
			
			// Chatter sounds repeat every 0.10 to 0.15 seconds while talking.
			if( speechTime < 0 ){
				speechTime = 0.1f + UnityEngine.Random.value * 0.05f;
				
				Sound sound = Sound.GetInstance();
				sound.PlaySoundSpeech( speech, 0.2f, 1.0f, 0.1f );
			}
		}
		
		if( counter > frameRate ){
			counter -= frameRate;
			
			// Checked before the state dispatch; the return skips this tick's state step.
			if( blinkCounter > 2.0f ){
				blinkCounter = -UnityEngine.Random.value * 2;
				Blink();
				return;
			}
			
			if( actionType == AlienActions.Respawn ){
				frame ++;
				
				if( frame > 10 ){
					Idle();
				}else{				
					sprite.SetLowerLeftPixel( frame * 32, 192 + alienNumber * 64 );
				}
			}else if( actionType == AlienActions.Idle ){
				
				frame ++;
				
				int f2 = (int)Mathf.Clamp( Mathf.PingPong( frame, 4 ) - 1, 0, 2 );
				sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
				
			}else if( actionType == AlienActions.Blink1 ){
				
				frame ++;
				
				if( frame > actionFrames ){
					Idle();
				}else{
					// Over frames 1 to 7 this gives columns 6,7,8,9,8,7,6.
					int f2 = 6 + (int)Mathf.Clamp( Mathf.PingPong( frame, 4 ) - 1, 0, 3 );
					sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
				}
				
			}else if( actionType == AlienActions.Blink2 ){
				
				frame ++;
				
				if( frame > actionFrames ){
					Idle();
				}else{
					// Over frames 1 to 7 this gives columns 14,15,16,15,14,14,14.
					int f2 = 2 * 7 + (int)Mathf.Clamp( Mathf.PingPong( frame, 3 ) - 1, 0, 3 );
					sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
				}
			}else if( actionType == AlienActions.Talk ){
				frame ++;
				
				// A random mouth column from 9 to 14 on each tick.
				int f2 = UnityEngine.Random.Range( 0, 6 ) + 9;
				if( frame > actionFrames ){
					Idle();
				}else{
					sprite.SetLowerLeftPixel( f2 * 32, 64 + alienNumber * 64 );
				}
			}
		}
	}
}

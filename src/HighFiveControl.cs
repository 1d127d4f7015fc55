/*
 * Runs one high-five round each frame. It cycles speech lines between the two bubbles, turns the
 * held Fire1 button into growth of the shared Hand.encroachment, and checks whether the hands have
 * met. Contact at nearly equal height after the first try wins; any other contact hurts both hands
 * and restarts the approach, and the third hurt fails the round. A win fades to the credits, and
 * pressing the button after either outcome fades to ShipScene.
 */
using UnityEngine;

public class HighFiveControl : MonoBehaviour{
	protected bool spaceIsDown = false;
	public InfoText infoText;
	public Sprite starSprite;
	protected float actionTimer;
	public Hand hand1;
	public Hand hand2;
	private float handDist = 1;
	private int textState = 0;
	private float textTime = 1;
	public SpeechText speech1;
	public SpeechText speech2;
	/// <summary>
	/// Static, so it outlives this instance; the first contact, with attempt 0, can never win.
	/// </summary>
	protected static int attempt = 0;
	public bool failed = false;
	protected float failTime = 0;
	public bool victory = false;
	protected float victoryTime = 0;
	protected float victoryCounter = 0;
	protected float victoryFade = 8f;
	public AudioClip[] hitSounds;
	public AudioClip[] deathSounds;
	public AudioClip[] bonusSounds;
	/// <summary>
	/// Static input lockout, reset to 0.1 after each hit so the button is ignored briefly.
	/// </summary>
	protected static float startCounter = 0.1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Mathf.Clamp(Time.deltaTime,0,0.033f);
		textTime -= dt;
		// A new line comes every 1.5 to 2.5 seconds, and textState parity alternates the two
		// speakers.
		if (textTime < 0) {
			textTime = 1.5f + Random.value;
			Color c = starSprite.color;
			c.a = 1;
			speech1.SetColor(c);
			speech2.SetColor(c);
			// Range over ints gives 0 to 5, so cases 0, 1 and 2 each have a one in six chance and
			// the default blue gets half.
			switch (Random.Range(0,6)) {
				case 0:
				c = new Color(1,0,0.3f,1);
				break;
				case 1:
				c = new Color(1,0.3f,0,1);
				break;
				case 2:
				c = new Color(0.6f,0,0.8f,1);
				break;
				default:
				c = new Color(0,0.4f,0.9f,1);
				break;
			}
			speech1.SetColor(c);
			speech2.SetColor(c);
			if (victory) {
				string s;
				switch (Random.Range(0,4)) {
				default:
					s = "AWESOME!";
					break;
				case 1:
					s = "BEST HIGH FIVE\nEVER!";
					break;
				case 2:
					s = "SO THIS IS\nHAPPINESS!";
					break;
				case 3:
					s = "WE FREAKIN WON!";
					break;
				case 4:
					s = "LET'S DO IT!";
					break;
				}
				if (textState%2 == 0) {
					speech1.SetText(s,1.5f);
				} else {
					speech2.SetText(s,1.5f);
				}
			} else if (!failed) {
				// The first two lines are fixed, and random lines follow.
				if (textState == 0) {
					speech1.SetText("HIGH FIVE!",2);
				} else if (textState == 1) {
					speech2.SetText("HIGH FIVE!\nHIGH FIVE!",2);
				} else {
					string s;
					switch (Random.Range(0,6)) {
						default:
						s = "YOU FIRST!";
						break;
						case 1:
						s = "NOW BRO!";
						break;
						case 2:
						s = "WTF BRO?!";
						break;
						case 3:
						s = "THIS IS FREAKING\nME OUT!";
						break;
						case 4:
						s = "LUDUM!!";
						break;
						case 5:
						s = "HIT MY\nHAND BRO";
						break;
						case 6:
						s = "NO YOU FIRST!";
						break;
						case 7:
						s = "LET'S DO IT!";
						break;
					}
					if (textState%2 == 0) {
						speech1.SetText(s,1.5f);
					} else {
						speech2.SetText(s,1.5f);
					}
				}
			} else {
				if (textState == 0) {
					speech1.SetText("HIGH FIVE!",2);
				} else if (textState == 1) {
					speech2.SetText("HIGH FIVE!\nHIGH FIVE!",2);
				} else {
					string s;
					switch(Random.Range(0,6)) {
						default:
						s = "WHERE ARE YOU BRO!";
						break;
						case 1:
						s = "FUCK YES!";
						break;
						case 2:
						s = "WTF BRO?!";
						break;
						case 3:
						s = "I CAN'T SEE\nANYTHING!";
						break;
						case 4:
						s = "LUDUM!!";
						break;
						case 5:
						s = "NOW THE OTHER ONE!!";
						break;
						case 6:
						s = "EPIC FAIL BRO!";
						break;
						case 7:
						s = "MOOARR!!";
						break;
					}
					if (textState%2 == 0) {
						speech1.SetText(s,1.5f);
					} else {
						speech2.SetText(s,1.5f);
					}
				}
			}
			
			textState += 1;
		}
		startCounter -= dt;
		if (startCounter <= 0) {
			if (Input.GetButtonDown("Fire1")) {
				spaceIsDown = true;
			}
			if (Input.GetButtonUp("Fire1")) {
				spaceIsDown = false;
			}
		}
		// Shows tenths of a unit, truncated: handDist 0.537 shows 5.3.
		infoText.SetText("DISTANCE "+(Mathf.Floor(handDist*100)/10));
		if (spaceIsDown) {
			if (Hand.encroachment < 0.38f) {
				// Speed grows as the hands close, near 0.2 per second at 0 and about 0.38 at 0.3,
				// and growth stops once past 0.38.
				Hand.encroachment += (0.1f + Mathf.Sin(startCounter*4)*0.05f) * (2f + Hand.encroachment*6f)*dt;
			}
		}
		if (!failed && !victory) {
			handDist = Mathf.Clamp(hand1.transform.position.x - hand2.transform.position.x,0,100);
			// Contact counts only past 0.1 encroachment, so the opening jitter cannot trigger it.
			if (handDist <= 0 && Hand.encroachment > 0.1f) {
				Vector3 p = hand1.transform.position;
				float d = Mathf.Abs(p.y - hand2.transform.position.y);
				if (d < 0.01f && attempt > 0) {
					victory = true;
					Sound s = Sound.GetInstance();
					s.PlaySoundEffect(bonusSounds,0.4f);
					// Disabling the hands freezes their wobble so the victory code below can lift
					// them.
					hand1.enabled = false;
					hand2.enabled = false;
				} else {
					Sound s = Sound.GetInstance();
					hand1.Hurt();
					hand2.Hurt();
					Hand.encroachment = 0;
					startCounter = 0.1f;
					// Both hands lose health together, so hand1 alone decides failure.
					if (hand1.health <= 0) {
						failed = true;
						s.PlaySoundEffect(deathSounds,0.6f);
					} else {
						s.PlaySoundEffect(hitSounds,0.4f);
					}
				}
				attempt += 1;
			}
		} else {
			failTime += dt;
			infoText.gameObject.active = false;
			// After the round ends the hands drift apart at 0.2 per second while above 0.1, and a
			// press after two seconds leaves the scene.
			if (Hand.encroachment > 0.1f) {
				Hand.encroachment -= dt*0.2f;
			}
			if (Input.GetButtonDown("Fire1") && failTime > 2f) {
				Fader.nextScene = "ShipScene";
				Fader.FadeSolid();
			}
		}
		if (victory) {
			victoryCounter += dt;
			victoryFade -= dt*1.5f;
			if (victoryCounter > 0.1f) {
				// Subtracting 0.14 to 0.17 after passing 0.1 repeats the sound about every 0.14 to
				// 0.17 seconds, its volume falling with victoryFade.
				victoryCounter -= 0.14f + Random.value*0.03f;
				Sound s = Sound.GetInstance();
				s.PlaySoundEffect(bonusSounds,0.4f*victoryFade/8f);
			}
			Vector3 p = hand1.transform.position;
			// Each hand rises at 0.2 per second until it reaches -0.05.
			if (p.y < -0.05f) {
				hand1.transform.Translate(Vector3.up*dt*0.2f);
			}
			p = hand2.transform.position;
			if (p.y < -0.05f) {
				hand2.transform.Translate(Vector3.up*dt*0.2f);
			}
			victoryTime += dt;
			if (victoryTime > 8f) {
				victoryTime = 0;
				Fader.nextScene = "Credits";
				Fader.FadeSolid();
			}
		}
	}
}

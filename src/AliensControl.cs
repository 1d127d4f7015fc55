/*
 * Runs the aliens' scripted dialogue between launches. Shortly after the scene opens, the first
 * alien asks for the button. From then on, each Fire1 press calls Action, which plays the next
 * line of the current script and advances conversationState. The last line of each script arms
 * actionTimer, so the closing step runs by itself: it resets conversationState, moves speechState
 * to the next script and loads the ShipLaunch scene. The counters are static, so progress carries
 * across scene loads.
 */
using UnityEngine;

public class AliensControl : MonoBehaviour {
	
	protected bool spaceIsDown;
	
	/// <summary>
	/// Index of the next line within the current script.
	/// </summary>
	public static int conversationState;
	/// <summary>
	/// Chooses the script; 0 to 3 each have their own lines, and any higher value reuses the final
	/// script.
	/// </summary>
	public static int speechState;
	
	/// <summary>
	/// When positive, counts down and calls Action once on crossing zero.
	/// </summary>
	protected float actionTimer;
	
	public Alien alien1;
	public Alien alien2;
	
	/// <summary>
	/// Static, so only the first visit shows the prompt and waits; on later visits it is already
	/// past 3 and presses count at once.
	/// </summary>
	protected static float startCounter = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		float deltaTime = Mathf.Clamp( Time.deltaTime, 0, 0.033f );
		
		if( startCounter < 1.5f )
		{
			startCounter += deltaTime;
			
			if( startCounter >= 1.5f )
			{
				alien1.Talk("PRESS\nSPACE BAR!");
			}
		}
		else
		{
			startCounter += deltaTime;
			
			// Gives the prompt 1.5 seconds on screen before presses are read.
			if( startCounter > 3.0f )
	        {
			    
				if ( Input.GetButtonDown( "Fire1" ) ){
					spaceIsDown = true;
					Action();
				}
			
				if ( Input.GetButtonUp( "Fire1" ) ){
					spaceIsDown = false;
				}
		    }
		}
		
		if( actionTimer > 0 ){
			actionTimer -= deltaTime;
			
			if( actionTimer <= 0 )
				Action();
		}
	}
	
	protected void Action(){
		if( speechState == 0 ){
			if( conversationState == 0 ){
				alien1.Talk("AWESOME!!!");
			}else if( conversationState == 1 ){
				alien2.Talk("I'M PUMPED");
			}else if( conversationState == 2 ){
				alien1.Talk("LET'S DO THIS\nBROLIEN!");
			}else if( conversationState == 3 ){
				alien2.Talk("OMG OMG\nOMG OMG!");
			}else if( conversationState == 4 ){
				alien1.Talk("OMG OMG\nOMG OMG!");
				actionTimer = 2;
			}else if( conversationState == 5 ){
				conversationState = 0;
				speechState ++;
				
				Application.LoadLevel("ShipLaunch");
				return;
			}
			
			conversationState ++;
			
		}else if( speechState == 2 ){
			if( conversationState == 0 ){
				alien1.Talk("CRAP GUY!");
			}else if( conversationState == 1 ){
				alien2.Talk("SOMETHING\nWENT WRONG?");
			}else if( conversationState == 2 ){
				alien1.Talk("YEAH");
			}else if( conversationState == 3 ){
				alien2.Talk("I THINK WE DIDN'T\nBLOW UP\nHARD ENOUGH");
			}else if( conversationState == 4 ){
				alien2.Talk("LET'S GET\nBROKEN BRO!!");
			}else if( conversationState == 5 ){
				alien1.Talk("YEAH");
			}else if( conversationState == 6 ){
				alien2.Talk("YEAH");
			}else if( conversationState == 7 ){
				alien1.Talk("YEAH!!!");
			}else if( conversationState == 8 ){
				alien2.Talk("YEAH! YEAH!\nYEAH! YEAH!");
				actionTimer = 2;
			}else if( conversationState == 9 ){
				conversationState = 0;
				speechState ++;
				
				Application.LoadLevel("ShipLaunch");
				return;
			}
			
			conversationState ++;
			
		}else if( speechState == 1 ){
			if( conversationState == 0 ){
				alien1.Talk("GAME!");
			}else if( conversationState == 1 ){
				alien2.Talk("OVER!!");
			}else if( conversationState == 2 ){
				alien1.Talk("SWEET SPLOSIONS\nTHOUGH!");
			}else if( conversationState == 3 ){
				alien2.Talk("YEAH BRO!");
			}else if( conversationState == 4 ){
				alien2.Talk("THIS GUY IS\nIS GOING\nTOPAY!");
			}else if( conversationState == 5 ){
				alien1.Talk("????");
			}else if( conversationState == 6 ){
				alien2.Talk("THIS BIG BLUE\nGUY BRO!");
			}else if( conversationState == 7 ){
				alien1.Talk("????");
			}else if( conversationState == 8 ){
				alien2.Talk("IN THE WINDOW\nBRO!");
			}else if( conversationState == 9 ){
				alien1.Talk("YEAH!\nWHAT A JERK!");
			}else if( conversationState == 10 ){
				alien2.Talk("SITTING THERE\nALL SMUG!!!");
			}else if( conversationState == 11 ){
				alien1.Talk("TOTALLY!!!");
			}else if( conversationState == 12 ){
				alien2.Talk("TOTALLY!!!");
			}else if( conversationState == 13 ){
				alien1.Talk("TOTALLY!!!");
			}else if( conversationState == 14 ){
				alien2.Talk("TOTALLY! TOTALLY!\nTOTALLY! TOTALLY!");
				actionTimer = 2;
			}else if( conversationState == 15 ){
				conversationState = 0;
				speechState ++;
				
				Application.LoadLevel("ShipLaunch");
				return;
			}
			
			conversationState ++;
		}else if( speechState == 3 ){
			if( conversationState == 0 ){
				alien1.Talk("THAT WAS\nAWESOME!");
			}else if( conversationState == 1 ){
				alien2.Talk("I'D HATE TO BE\nTHOSE GUYS!!");
			}else if( conversationState == 2 ){
				alien1.Talk("YEAH BRO!");
			}else if( conversationState == 3 ){
				alien2.Talk("YEAH BRO!");
			}else if( conversationState == 4 ){
				alien2.Talk("I FREAKIN HATE\nTHIS PLANET");
			}else if( conversationState == 5 ){
				alien1.Talk("ME TOO!");
			}else if( conversationState == 6 ){
				alien2.Talk("ME TOO!");
			}else if( conversationState == 7 ){
				alien1.Talk("TOTALLY!!");
			}else if( conversationState == 8 ){
				alien2.Talk("TOTALLY!!!");
			}else if( conversationState == 9 ){
				alien1.Talk("TOTALLY! TOTALLY!\nTOTALLY! TOTALLY!");
				actionTimer = 2;
			}else if( conversationState == 10 ){
				conversationState = 0;
				speechState ++;
				
				Application.LoadLevel("ShipLaunch");
				return;
			}
			
			conversationState ++;
		}else{
			if( conversationState == 0 ){
				alien1.Talk("BEST DEATHS\nEVER!");
			}else if( conversationState == 1 ){
				alien2.Talk("SO COOL!!");
			}else if( conversationState == 2 ){
				alien1.Talk("EVERYTHING!");
			}else if( conversationState == 3 ){
				alien2.Talk("LETS DO THIS BRO!");
			}else if( conversationState == 4 ){
				alien2.Talk("YEAH");
			}else if( conversationState == 5 ){
				alien1.Talk("YEAH!");
			}else if( conversationState == 6 ){
				alien2.Talk("YEAH!");
			}else if( conversationState == 7 ){
				alien1.Talk("YEAH!!");
			}else if( conversationState == 8 ){
				alien2.Talk("YEAH!!!");
			}else if( conversationState == 9 ){
				alien1.Talk("LUDUM! LUDUM!\nLUDUM! LUDUM!");
				actionTimer = 1;
			}else if( conversationState == 10 ){
				conversationState = 0;
				speechState ++;
				
				Application.LoadLevel("ShipLaunch");
				return;
			}
			
			conversationState ++;
		}
	}
}

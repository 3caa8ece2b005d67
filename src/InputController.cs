/*
 * Turns touch, tilt and on-screen button input into movement signals for the PlayerController on
 * the object tagged "Player". Each frame it reads touches as swipes that set the jump and duck
 * flags. When a tilt control was saved, it also drives the horizontal target from the
 * accelerometer. Button presses arrive through the shared ButtonScript.buttonEvent, and
 * ButtonEvents splits them into press and release handlers. Start must run before Update uses
 * playerScript.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	/// <summary>
	/// Set in Start to the instance that started last, so other scripts can read the public flags
	/// through it.
	/// </summary>
	public static InputController Static;

	PlayerController playerScript;
	[HideInInspector]
	public bool isJump = false, isDown = false;
	[HideInInspector]
	public bool isLeft = false, isRight = false;

	Touch currentTouch;

	float touch_began_x;
	float touch_began_y;
	float touch_moved_x;
	float touch_moved_y;
	/// <summary>
	/// Swipe state: 0 means no touch is being tracked, 1 means a touch began and has not yet been
	/// read as a swipe, and above 1 means this touch already counted as a swipe.
	/// </summary>
	float touching;
	
	public bool EnableKeyBoard = false;
	
	// Use this for initialization
	void OnEnable()
	{
		ButtonScript.buttonEvent += ButtonEvents;
	}
	void OnDisable()
	{
		ButtonScript.buttonEvent -= ButtonEvents;
	}
	int selectedInput_MainMenu = 0;
	void Start () 
	{
		// Any saved index other than 0 turns on tilt steering in Update; with nothing saved it
		// defaults to 0, which leaves steering to the buttons.
		selectedInput_MainMenu = PlayerPrefs.GetInt("ControlSlectionIndex",0);
		Static = this;
		playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		takeTouchInputs();

		if(selectedInput_MainMenu != 0)
		{
			// Tilt replaces the button target on every frame; for example, an acceleration.x of
			// 0.25 gives a target of 1.5.
			playerScript.HorizontalLerpTarget = Input.acceleration.x * 6;
		}
	}
	
	void Down_Button_Action_Perfrom(string ButtonName)
	{
		
		switch(ButtonName)
		{
		case "Left":
		{
			isLeft = true;
			// Left and Right set the target to -1 and 1, and releasing either one resets it to 0.
			playerScript.HorizontalLerpTarget = -1f;
			break;
		}
		case "Right":
		{
			isRight = true;
			playerScript.HorizontalLerpTarget = 1f;
			break;
		}
		case "Jump":
		{
			isJump = true;
			break;
		}
		case "Down":
		{
			isDown = true;
			break;
		}  
		}
	}
	
	void UP_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Left":
		{
			isLeft = false;
			playerScript.PlayerHorizontalMovement = 0;	
			playerScript.HorizontalLerpTarget =0;
			break;
		}
		case "Right":
		{
			isRight = false;
			playerScript.PlayerHorizontalMovement = 0;	
			playerScript.HorizontalLerpTarget =0;
			break;
		}
		case "Jump":
		{
			isJump = false;
			break;
		}
		case "Down":
		{
			isDown = false;
			break;
		}  

			
		}
	}
	
	
	
	void takeTouchInputs()
	{
		if(Input.touchCount > 0)
		{
			for (var i=0; i<Input.touchCount; i++)
			{
				currentTouch = Input.touches[i];
				if( currentTouch.phase == TouchPhase.Began)
				{
					touch_began_x = currentTouch.position.x;
					touch_began_y = currentTouch.position.y;
					touching = 1;
				}
				
				if(currentTouch.phase == TouchPhase.Moved)
				{
					touch_moved_x = currentTouch.position.x;
					touch_moved_y = currentTouch.position.y;
					
					
					// Only the first movement past 10 pixels counts, because each match raises
					// touching above 1 and later moves of the same touch are skipped. A move 15
					// pixels up sets isJump, and a move 15 pixels down sets isDown.
					if(touching == 1)
					{
						if(touch_began_x + 10 < touch_moved_x)
						{
							touching ++;
						} 
						 if(touch_began_x - 10 > touch_moved_x)
						{
							touching ++;
							
						} 
						 if(touch_began_y - 10 > touch_moved_y)
						{
							 isDown = true;
							 touching ++;
						} 
						if(touch_began_y + 10 < touch_moved_y)
						{
							 isJump = true;
							 touching ++;
						} 
					}
				}
				
				
				// Ending, cancelling or holding still clears both flags, so a swipe signal lasts
				// only while the finger keeps moving. All touches write to the same set of fields.
				if(currentTouch.phase == TouchPhase.Ended || currentTouch.phase == TouchPhase.Stationary || currentTouch.phase == TouchPhase.Canceled)
				{
					touching = 0;
					isJump = isDown = false;
					
				
				} 
			}
		}
	}
	
	
	void ButtonEvents (string buttonName, ButtonScript.ButtonStates buttonState) 
	{
		
		switch(buttonState)
		{
		case ButtonScript.ButtonStates.pressedDown:
		{
			Down_Button_Action_Perfrom(buttonName);
			break;
		}
		case ButtonScript.ButtonStates.pressedUp:
		{
			UP_Button_Action_Perfrom(buttonName);
			break;
		}
		}		
	}
}

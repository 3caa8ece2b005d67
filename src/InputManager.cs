/*
 * Singleton that gathers keyboard, touch, mouse and accelerometer input and exposes it through
 * static methods, which return false or 0 while no instance exists. Update turns KeyDown and KeyUp
 * events into held flags for the arrow keys and A/D. The remote debug flags are cleared outside
 * the Unity editor, so the accelerometer is read only in Android and iPhone players, or in the
 * editor while a flag is left on.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	#region CONSTs
	private readonly KeyCode buttonRight = KeyCode.RightArrow;
	private readonly KeyCode buttonLeft = KeyCode.LeftArrow;
	private readonly KeyCode ALTbuttonRight = KeyCode.D;
	private readonly KeyCode ALTbuttonLeft = KeyCode.A;
	#endregion
	#region PUBLIC  Variables
    private static InputManager instance;
	public bool remotedebug_android = true;
	public bool remotedebug_iphone = true;
	#endregion
	
	#region PRIVATE  Variables
	private bool buttonRightPressed;
	private bool buttonLeftPressed;
	private bool ALTbuttonRightPressed;
	private bool ALTbuttonLeftPressed;
	#endregion
	
	void Awake()
	{
		// Any player build clears both flags, so they only take effect in the Windows or OS X
		// editor.
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform !=RuntimePlatform.OSXEditor)
		{
			remotedebug_android = false;	
			remotedebug_iphone = false;	
		}
		
		if(remotedebug_iphone && remotedebug_android)
		{
			Debug.LogWarning("RemoteDebug Activated to Two Platforms!");	
		}
		
		instance = this;
		buttonLeftPressed = false;
		buttonRightPressed = false;
	}
	
	void Update()
	{
		// Each flag turns on at its key's KeyDown frame and off at its KeyUp frame, staying true
		// for the frames in between.
		if(!buttonLeftPressed)
		{
			if(Input.GetKeyDown(buttonLeft)){
				buttonLeftPressed = true;
			}
		}
		else
		{
			if(Input.GetKeyUp(buttonLeft)){
				buttonLeftPressed = false;
			}
		}
		
		if(!buttonRightPressed)
		{
			if(Input.GetKeyDown(buttonRight)){
				buttonRightPressed = true;
			}
		}
		else
		{
			if(Input.GetKeyUp(buttonRight)){
				buttonRightPressed = false;
			}
		}
		
		if(!ALTbuttonLeftPressed)
		{
			if(Input.GetKeyDown(ALTbuttonLeft)){
				ALTbuttonLeftPressed = true;
			}
		}
		else
		{
			if(Input.GetKeyUp(ALTbuttonLeft)){
				ALTbuttonLeftPressed = false;
			}
		}
		
		if(!ALTbuttonRightPressed)
		{
			if(Input.GetKeyDown(ALTbuttonRight)){
				ALTbuttonRightPressed = true;
			}
		}
		else
		{
			if(Input.GetKeyUp(ALTbuttonRight)){
				ALTbuttonRightPressed = false;
			}
		}
	}
	


	
	
	#region Manager
	/// <summary>
	/// Callers that poll before Awake get neutral input rather than touching a null instance.
	/// </summary>
	public static bool GetAnyTouch()
	{
		if(instance!= null)
		{
			return instance._GetAnyTouch();
		}
		return false;
    }
	
	public static bool GetTouchOn(Rect region)
	{
		if(instance!= null)
		{
			return instance._GetTouchOn(region);
		}
		return false;
	}
	
	public static bool GetRightPressed()
	{
		if(instance!= null)
		{
			return instance._GetRightPressed();
		}
		return false;
	}
	
	public static bool GetLeftPressed()
	{
		if(instance!= null)
		{
			return instance._GetLeftPressed();
		}
		return false;
	}
	
	public static float GetAccelerometer()
	{
		if(instance!= null)
		{
			return instance._GetAccelerometer();
		}
		return 0;
	}
	#endregion 
	
	#region Implementations
    /// <summary>
    /// True only on the frame Return goes down; no touch is checked.
    /// </summary>
    public bool _GetAnyTouch()
	{
		return Input.GetKeyDown(KeyCode.Return);
	}
	
	/// <summary>
	/// The region is in screen pixels with a bottom-left origin, like the GUI_* rects from
	/// CalculeRectTo, not the top-left styles rects.
	/// </summary>
	public bool _GetTouchOn(Rect region)
	{
		bool bres = false;
		
		// When any touch exists the mouse is ignored; only touches in their Began phase count, and
		// the loop stops at the first hit.
		if(Input.touchCount> 0)
		{		
			for(int i=0; !bres && i<Input.touchCount ; i++)
			{
				if(Input.touches[i].phase == TouchPhase.Began)
				{
	                // Comparisons are strict, so a point exactly on an edge counts as outside.
	                if(Input.touches[i].position.x > region.xMin)
	                {
	                    if(Input.touches[i].position.x < region.xMax)
	                    {
	                        if(Input.touches[i].position.y > region.yMin)
	                        {
	                            if(Input.touches[i].position.y < region.yMax)
	                            {
	                                bres = true;
	                            }
	                        }
	                    }
	                }
				}
			}
		}
		else
		{
			// Without touches, a left mouse press in this frame is tested against the same bounds.
			if(Input.GetMouseButtonDown(0))
			{
				if(Input.mousePosition.x > region.xMin)
                {
                    if(Input.mousePosition.x < region.xMax)
                    {
                        if(Input.mousePosition.y > region.yMin)
                        {
                            if(Input.mousePosition.y < region.yMax)
                            {
								bres = true;
								Debug.Log("MousePosition:" + Input.mousePosition.ToString() );
                            }
                        }
                    }
                }
			}
		}
		return bres;
	}
	
	public bool _GetRightPressed()
	{
		return (buttonLeftPressed || ALTbuttonLeftPressed);
	}
	
	public bool _GetLeftPressed()
	{
		return (buttonRightPressed || ALTbuttonRightPressed);
	}
	
	public float _GetAccelerometer()
	{
		
		// Both platform branches return the sideways tilt; other platforms with both remote debug
		// flags off get 0.
		if(Application.platform == RuntimePlatform.Android || remotedebug_android)
		{
			return Input.acceleration.x;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone)
		{
			return Input.acceleration.x;
		}
		return 0;
	}
	#endregion
}

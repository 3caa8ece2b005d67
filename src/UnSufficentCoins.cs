/*
 * Notice panel that PlayerSelection shows when coins fall short of a character's price. Releasing
 * "Okay" hides it, and the selection panel, which stayed active behind it, is in view again.
 */
using UnityEngine;

public class UnSufficentCoins : MonoBehaviour {

	public GameObject storeParent;
	
	// Use this for initialization
	
	void OnEnable()
	{
		ButtonScript.buttonEvent += ButtonEvents;
	}
	void OnDisable()
	{
		ButtonScript.buttonEvent -= ButtonEvents;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Down_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Okay":
		{
			break;
		}
		}
	}
	
	/// <summary>
	/// Hiding itself also runs OnDisable, which unsubscribes the panel so later "Okay" events leave
	/// it alone until it is shown again.
	/// </summary>
	void UP_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Okay":
		{
			print("okay button pressed");
			gameObject.SetActive(false);
			break;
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

/*
 * Confirmation panel for buying the character picked in PlayerSelection, showing the price held in
 * the static playerCost. On "Yes" it marks that character as purchased in PlayerPrefs and
 * subtracts the coins; on "No" it only closes. Either way it returns to the character selection
 * panel.
 */
using UnityEngine;


public class BuyPlayer : MonoBehaviour {
	
	public GameObject playerSelectionParent;
	public GameObject mainMenuParent;
	
	/// <summary>
	/// PlayerSelection writes this before it activates the panel, and OnEnable reads it, so it must
	/// be set first.
	/// </summary>
	public static int playerCost;
	
	public TextMesh ByinfoText;
	
	public static BuyPlayer Static;
	// Use this for initialization
	void OnEnable()
	{
		ButtonScript.buttonEvent += ButtonEvents;
		ByinfoText.text = ""+playerCost;
	}
	void OnDisable()
	{
		ButtonScript.buttonEvent -= ButtonEvents;
	}
	
	void Start () {
		
		Debug.Log(PlayerSelection.player_Index);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape goes back to the main menu, not to character selection.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			mainMenuParent.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	void Down_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Yes":
			{
				break;
			}
		case "No":
			{
				break;
			}
		
		}
	}
	
	void UP_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		// The purchase flag is stored under "Player" + index + "_Purchased", for example
		// "Player2_Purchased". PlayerSelection reads the same key to show Play instead of Buy.
		case "Yes":
			{
				//save the player I'd
				
				PlayerPrefs.SetInt("Player"+PlayerSelection.player_Index+"_Purchased",1);
				
				TotalCoins.Static.SubtractCoins(playerCost);
				
				playerSelectionParent.SetActive(true);
				gameObject.SetActive(false);
				break;
			}
		case "No":
			{
				playerSelectionParent.SetActive(true);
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

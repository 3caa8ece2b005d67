/*
 * Top-level menu that acts on button releases from ButtonScript. Play opens the character
 * selection panel, Store opens the store panel, and Review and More open store pages in the
 * browser. Exit or the Escape key quits the app. It switches panels by activating one parent
 * object and deactivating another.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public enum MenuStates 
	{
		MAIN_MENU,PLAYER_SELECTION,LOADING_MENU ,STORE_MENU
	}

	
	public GameObject ExitButton;
	public MenuStates currentMenuSate;
	
	public MenuStates lastMenuStat;
	
	public GameObject mainMenuParent;
	public GameObject playerSelectionParent;
	public GameObject storeMenuParent;
	
	void OnEnable()
	{
		ButtonScript.buttonEvent += ButtonEvents;
	}
	void OnDisable()
	{
		ButtonScript.buttonEvent -= ButtonEvents;
	}
	/// <summary>
	/// Starts with the main panel shown and the selection panel hidden; the store panel keeps
	/// whatever state the scene gives it.
	/// </summary>
	void Start () 
	{
		mainMenuParent.SetActive(true);
		playerSelectionParent.SetActive(false);
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		switch(currentMenuSate)
		{
		case MenuStates.MAIN_MENU:
		{
		
			
			break;
		}
		case MenuStates.PLAYER_SELECTION :
		{
		
			break;
		}
		case MenuStates.STORE_MENU :
		{
			
			break;
		}
		case MenuStates.LOADING_MENU :
		{
		
			break;
		}
		}
		
		// Escape quits on any frame this component is enabled, whichever panel is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void Down_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Play":
		{
			break;
		}
		case "Exit":
		{
			break;
		}
		case "Review":
		{
			break;
		}
		case "More":
		{
			break;
		}
		case "Store":
		{
			break;
		}

			
		}
	}
	
	/// <summary>
	/// Menu actions run on release; the press handler only matches the names.
	/// </summary>
	void UP_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Play":
		{
			mainMenuParent.SetActive(false);
			playerSelectionParent.SetActive(true);
			break;
		}
		case "Exit":
		{
				Debug.Log("Exit Application");
			Application.Quit();
			break;
		}
		case "Review":
		{
				// Each Review or More tap opens two pages, one after the other.
				Application.OpenURL("https://store.example/apps/details?id=com.samplestudio.skater.runner");//Paid
				Application.OpenURL("https://store.example/apps/developer?id=Sample+Studio");//Developer Account
			break;
		}
		case "More":
		{
			Application.OpenURL("http://store.example/apps/dev?id=0000000000000000000");
				//Developer Account
			Application.OpenURL("https://store.example/apps/developer?id=Sample+Studio");
				//Developer Account
			
			break;
		}
		case "Store":
		{
			mainMenuParent.SetActive(false);
			storeMenuParent.SetActive(true);
			break;
		}

			
		}
	}
	
	
	/// <summary>
	/// Every enabled panel receives every button event and filters by name. A shared name such as
	/// "Play" is handled by each enabled panel that knows it, and OnDisable unsubscribes hidden
	/// panels.
	/// </summary>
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

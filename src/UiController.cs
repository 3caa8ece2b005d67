/*
 * Receives ButtonScript.buttonEvent while enabled and sends each press to a down handler or an up
 * handler according to its state. Both handlers only match Play and exit, and their cases are
 * empty, so no button changes anything here. Static points to the instance enabled last.
 */
using UnityEngine;

public class UiController : MonoBehaviour {

    public static UiController Static;
    public MenuStates currentMenuSate,lastMenuStat;

	public enum MenuStates
    {
        TUTORIAL_MENU, 
        INGAME_HUD,
        PAUSE_MENU,
        END_SCORE

    }
    void OnEnable()
    {

        Static = this;
        // Subscribing in OnEnable and removing in OnDisable stops a disabled or destroyed
        // controller from getting button events.
        ButtonScript.buttonEvent += ButtonEvents;
    }

    void OnDisable()
    {

        ButtonScript.buttonEvent -= ButtonEvents;

    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}






    void Down_Button_Action_Perfrom(string ButtonName)
    {
        switch (ButtonName)
        {
            case "Play":
                break;
            case "exit":
                break;

        }
    }

    void UP_Button_Action_Perfrom(string ButtonName)
    {
        switch (ButtonName)
        {
            case "Play":
                break;
            case "exit":
                break;

        }
    }
    void ButtonEvents(string buttonName, ButtonScript.ButtonStates buttonState)
    {

        // States other than pressedDown and pressedUp are ignored.
        switch (buttonState)
        {
            case ButtonScript.ButtonStates.pressedDown:
                Down_Button_Action_Perfrom(buttonName);
                break;
            case ButtonScript.ButtonStates.pressedUp:
                UP_Button_Action_Perfrom(buttonName);
                break;

        }
    }
}

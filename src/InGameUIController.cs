/*
 * The in-game UI. Receives ButtonScript.buttonEvent while enabled and sends each press to a down
 * handler or an up handler according to its state. On release, the end panel's Play respawns the
 * player and shows the HUD again, and exit loads the main menu. The HUD shows the run's score and
 * coins; GameEnd shows the end panel and adds the run's coins to the saved total. Static points to
 * the instance enabled last.
 */
using UnityEngine;

public class InGameUIController : MonoBehaviour {

    public static InGameUIController Static;
    public MenuStates currentMenuSate,lastMenuStat;
    public int inGameCoinCount, inGameScoreCount;
    public GameObject inGameHud, endScorePanel;
    public TextMesh scoreText, coinsText, endScoreText, endCoinsText;
    public PlayerController player;
    // Coins of this run already added to the saved total, so that each is added once.
    int savedCoins;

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
        scoreText.text = "" + inGameScoreCount;
        coinsText.text = "" + inGameCoinCount;
	}

    public void GameEnd()
    {
        lastMenuStat = currentMenuSate;
        currentMenuSate = MenuStates.END_SCORE;
        inGameHud.SetActive(false);
        endScorePanel.SetActive(true);
        endScoreText.text = "" + inGameScoreCount;
        endCoinsText.text = "" + inGameCoinCount;
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + inGameCoinCount - savedCoins);
        savedCoins = inGameCoinCount;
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
                player.RespwanPlayer();
                endScorePanel.SetActive(false);
                inGameHud.SetActive(true);
                currentMenuSate = lastMenuStat;
                break;
            case "exit":
                Application.LoadLevelAsync("MainMenu");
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

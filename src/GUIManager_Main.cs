/*
 * Drives the GUITexture screens and the OnGUI button boxes for the states of Main. Awake converts
 * the authored rects in rects, laid out for a 1280x720 base, into current-screen pixel insets and
 * rects through the inherited GUIManager helpers. Each Update hides everything when
 * Main.Instance.mainstate has changed, then enables the textures for the current state and
 * refreshes the HUD and high-score texts from GamePlayer and Preferences. OnGUI then draws the
 * button images for that state at the styles rects computed in Awake.
 */
using UnityEngine;

public class GUIManager_Main : GUIManager {
	
	#region PUBLIC VARS
    /// <summary>
    /// Set in Awake; Instance returns null before that, and the last instance to wake replaces any
    /// earlier one.
    /// </summary>
    private static GUIManager_Main instance;

    public static GUIManager_Main Instance
    {
	     get { return instance; }
    }
	
	public bool DEBUG;
	public Rects rects;
	public Vector2 TX_GameScore;
	public Vector2 TX_YouScore;
	public Vector2 TX_Score1;
	public Vector2 TX_Score2;
	public Vector2 TX_Score3;
	public Rect GUI_MainMenu_Start;
	public Rect GUI_MainMenu_Options;
	public Rect GUI_MainMenu_More;
	public Rect GUI_MainMenu_Leaderboard;
	public Rect GUI_MainMenu_Quit;
	public Rect GUI_Settings_MusicOnOff;
	public Rect GUI_Quit_Yes;
	public Rect GUI_Quit_No;
	public Rect GUI_Settings_Rate;
	public Rect GUI_Settings_Instruc;
	public Rect GUI_GameOver_Back;
	public Rect GUI_Game_Pause;
	public Styles styles;
	public Rect GUI_TutorialButton;
	public Rect GUI_GameOver_AdLink;
	public GUITextures guiTextures;
	#endregion
	
	#region PRIVATE VARS
	 private Main.MainStates currState; 
	 private int kilometers;
	 private int meters;
	#endregion

    #region METODOS MONO
	 void Awake () {
        instance = this;
		
		// The base size must be set before ReadyFactors, which divides the screen size by it;
		// these values replace the 1024x768 defaults of GUIManager.
		bwidth = 1280f;
		bheight = 720f;

        ReadyFactors();
       
        // Runs only here, so every rect below reflects the screen size at Awake.
        CalculeRects();
		
		

   		
	
	}
     /// <summary>
     /// Example at 1920x1080 (both factors 1.5): authored rect (100,50,200,80) becomes
     /// (150,885,300,120) with a bottom-left origin, and CalculeDebugger then turns it into
     /// (150,75,300,120), the top-left rect GUI.Box expects.
     /// </summary>
     private void CalculeRects()
    {
		//API    	
		//Texturas
        guiTextures.GUI_MainMenu.pixelInset =CalculeRectTo(rects.RECT_Screen);
		 //MainMenu
		GUI_MainMenu_Start =CalculeRectTo(rects.RECT_MainMenu_Start); 
		GUI_MainMenu_Options =CalculeRectTo(rects.RECT_MainMenu_Options);
		GUI_MainMenu_More = CalculeRectTo(rects.RECT_Settings_More); 
		GUI_MainMenu_Leaderboard =CalculeRectTo(rects.RECT_MainMenu_Leaderboard);
		GUI_MainMenu_Quit =CalculeRectTo(rects.RECT_Quit); 
		
		
		// The styles rects are derived from the converted GUI_* rects, so these lines must come
		// after them.
		styles.rectPlay = CalculeDebugger(GUI_MainMenu_Start);
		styles.rectOptions = CalculeDebugger(GUI_MainMenu_Options);
		styles.rectLeaderboard = CalculeDebugger(GUI_MainMenu_Leaderboard);
		styles.rectQuit =CalculeDebugger(GUI_MainMenu_Quit);
		
		guiTextures.GUI_Quit.pixelInset =CalculeRectTo(rects.RECT_Quit_BG);
		GUI_Quit_Yes = CalculeRectTo(rects.RECT_Quit_YES);
		GUI_Quit_No=CalculeRectTo(rects.RECT_Quit_NO);

		styles.recQuitYes = CalculeDebugger(GUI_Quit_Yes );
		styles.recQuitNo =CalculeDebugger(GUI_Quit_No);
		
		guiTextures.GUI_BtnForeground.pixelInset =CalculeRectTo(rects.RECT_BtnForeground);
		guiTextures.GUI_BtnBackground.pixelInset =CalculeRectTo(rects.RECT_BtnBackground);
		
		
		//Options
		styles.recMusic = CalculeDebugger(CalculeRectTo(rects.RECT_Settings_Music));
		GUI_Settings_MusicOnOff =CalculeRectTo(rects.RECT_Settings_MusicOnOff);
	
		styles.rectSoundsControl = CalculeDebugger(GUI_Settings_MusicOnOff);
		
		
		
		//Otros
		guiTextures.GUI_Tutorial.pixelInset = CalculeRectTo(rects.RECT_Screen);
		GUI_TutorialButton = CalculeRectTo(rects.RECT_Instruc_Back);
		GUI_GameOver_AdLink = CalculeRectTo(rects.RECT_GameOver_AdLink);
		GUI_GameOver_Back = CalculeRectTo(rects.RECT_GameOver_Back);		
		GUI_Settings_Instruc = CalculeRectTo(rects.RECT_Settings_Instruc);
		//Game
		GUI_Game_Pause = CalculeRectTo(rects.RECT_Pause);
		styles.recPause = CalculeDebugger(GUI_Game_Pause);
		
		//GUIHighScore
		guiTextures.GUI_YouScore.pixelOffset = CalculeVector2(TX_YouScore);
		guiTextures.GUI_Score1.pixelOffset = CalculeVector2(TX_Score1);
		guiTextures.GUI_Score2.pixelOffset = CalculeVector2(TX_Score2);
		guiTextures.GUI_Score3.pixelOffset = CalculeVector2(TX_Score3);
    }
	
	/// <summary>
	/// Disables every GUITexture and HUD text this class switches, so each new state in Update
	/// starts from a blank screen.
	/// </summary>
	void Reset()
	{
		guiTextures.GUI_MainMenu.enabled=false;   
		guiTextures.GUI_Tutorial.enabled=false;
		guiTextures.GUI_Settings_Tutorial.enabled=false;
		guiTextures.GUI_YouScore.enabled=false;
		guiTextures.GUI_Score1.enabled=false;
		guiTextures.GUI_Score2.enabled=false;
		guiTextures.GUI_Score3.enabled=false;

		guiTextures.GUI_BtnForeground.enabled=false;
		guiTextures.GUI_BtnBackground.enabled=false;
		guiTextures.GUI_Quit.enabled=false;
		//HUD			
		guiTextures.Distance.enabled=false;
		guiTextures.Score.enabled=false;
		guiTextures.Coins.enabled=false;
		
	}
	
	 void Update(){
			// Reset runs only on the frame the state changes; the branches below then re-enable
			// their own textures every frame.
			if(currState != Main.Instance.mainstate)
				Reset();
			
			currState = Main.Instance.mainstate;
		
			if(currState == Main.MainStates.MENU)
		    {
				guiTextures.GUI_MainMenu.enabled=true;
				guiTextures.GUI_BtnForeground.enabled=true;
				guiTextures.GUI_BtnBackground.enabled=true;
			}
			else if(currState == Main.MainStates.QUIT)
		    {
				guiTextures.GUI_MainMenu.enabled=true;
				guiTextures.GUI_Quit.enabled=true;
				
			}
		    else if(currState == Main.MainStates.RESTART)
		    {
				guiTextures.GUI_MainMenu.enabled=true;
				
			}
		    else if(currState == Main.MainStates.SETTINGS)
			{
				guiTextures.GUI_MainMenu.enabled=true;
				guiTextures.GUI_BtnForeground.enabled=true;
				guiTextures.GUI_BtnBackground.enabled=true;
	
			}
		    else if(currState == Main.MainStates.TUTORIAL )
		    {
				guiTextures.GUI_Tutorial.enabled=true;
				
			}
			else if(currState == Main.MainStates.PAUSE )
		    {
				guiTextures.GUI_BtnForeground.enabled=true;
				guiTextures.GUI_BtnBackground.enabled=true;
				
			}
            else if (currState == Main.MainStates.GAME)
            {
                guiTextures.Distance.enabled = true;
                guiTextures.Score.enabled = true;
                guiTextures.Coins.enabled = true;
				
				// Texts refresh only while the level is in GAME, so after a crash the HUD keeps
				// its last values until Main leaves GAME.
				if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
				{					
	                guiTextures.Coins.text = "Coins: " + GamePlayer.Instance.Coins.ToString();
	                guiTextures.Score.text = "Score: " + GamePlayer.Instance.Score.ToString();
	                guiTextures.Distance.text = "Distance: " + FormatDistance(GamePlayer.Instance.Distance);
				}
            }
			else if(currState == Main.MainStates.GAMEOVER)
			{
				guiTextures.GUI_MainMenu.enabled=true;
				guiTextures.GUI_BtnForeground.enabled=true;
				guiTextures.GUI_BtnBackground.enabled=true;
				
				
			}
		     else if( currState == Main.MainStates.SCORE)
		    {
				guiTextures.GUI_MainMenu.enabled=true; 
				//positions
				guiTextures.GUI_Score1.enabled=true;
				guiTextures.GUI_Score2.enabled=true;
				guiTextures.GUI_Score3.enabled=true;
				
	
				// Reads the first three entries of Preferences.Instance.score, which must
				// therefore hold at least three.
				guiTextures.GUI_Score1.text = "1 ... "+ Preferences.Instance.score[0].ToString();
				guiTextures.GUI_Score2.text ="2 ... "+  Preferences.Instance.score[1].ToString();
				guiTextures.GUI_Score3.text = "3 ... "+Preferences.Instance.score[2].ToString();
			}
		}
	
	
	 /// <summary>
	 /// Draws images only: each GUI.Box has empty text so just the style's background shows, and
	 /// states without a case here (TUTORIAL, RESTART, SCORE) draw no boxes.
	 /// </summary>
	 void OnGUI()
    {
		
		if(DEBUG)
		{
		}
		
		//BUTTONS
		switch(Main.Instance.mainstate)
		{
		case  Main.MainStates.MENU:
			ShowMainMenuButtons();
			break;
		case Main.MainStates.SETTINGS:
			ShowOptionsButtons();
			break;
		case  Main.MainStates.GAME:
			GUI.Box( styles.recPause,string.Empty,styles.stylePause);
			break;
		case Main.MainStates.GAMEOVER:
			ShowGameOverButtons();
			break;
		case Main.MainStates.PAUSE:
			ShowPauseButtons();
			break;
		case  Main.MainStates.QUIT:
			ShowQuitButtons();
			break;
		}
    }
	
	
	void ShowMainMenuButtons()
	{
		GUI.Box( styles.rectPlay,string.Empty,styles.stylePlay);
		GUI.Box( styles.rectOptions,string.Empty,styles.styleOptions);
		// The leaderboard box appears only while LevelManager reports Logged.
		if(LevelManager.Instance.Logged)
			GUI.Box( styles.rectLeaderboard,string.Empty,styles.styleLeaderboard);
		GUI.Box( styles.rectQuit ,string.Empty,styles.styleQuit);
		
	}
	
	void ShowOptionsButtons()
	{
		GUI.Box( styles.recMusic,string.Empty,styles.styleMusic);
		// The on or off style follows Preferences.Instance.musicEnabled each time OnGUI runs.
		GUI.Box( styles.rectSoundsControl,string.Empty,(Preferences.Instance.musicEnabled) ? styles.styleSoundsOn : styles.styleSoundsOff);
		GUI.Box( styles.rectLeaderboard,string.Empty,styles.styleMore);
		GUI.Box( styles.rectQuit ,string.Empty,styles.styleQuit);
	}
	
	/// <summary>
	/// Pause and game-over menus reuse the main menu's slots rectPlay, rectOptions and
	/// rectLeaderboard with other styles, so they share its positions.
	/// </summary>
	void ShowPauseButtons()
	{
		GUI.Box( styles.rectPlay,string.Empty,styles.stileResume);
		GUI.Box( styles.rectOptions,string.Empty,styles.styleRestart);
		GUI.Box( styles.rectLeaderboard,string.Empty,styles.styleMainMenu);
	}
	
	void ShowGameOverButtons()
	{
		GUI.Box( styles.rectPlay,string.Empty,styles.styleRestart);
		GUI.Box( styles.rectOptions,string.Empty,styles.styleMainMenu);
		GUI.Box( styles.rectLeaderboard,string.Empty,styles.styleShare);
	}
	
	void ShowQuitButtons()
	{
		GUI.Box( styles.recQuitYes,string.Empty,styles.styleQuitYes);
		GUI.Box( styles.recQuitNo,string.Empty,styles.styleQuitNo);
	}

	/// <summary>
	/// Truncates to whole units, then splits into thousands and remainder with three-digit padding:
	/// 12345.6 gives "012.345 Km"; 1234567 gives "1234.567 Km", since the padding only sets a
	/// minimum width.
	/// </summary>
	private string FormatDistance(float dist)
	{
		// Devuelve un string formateado con un número de decimales siempre constantes
		kilometers = (int)dist / 1000; 
		meters = (int)dist % 1000;
		return string.Format("{0:000}.{1:000} Km", kilometers, meters);
	}
	#endregion
	
}

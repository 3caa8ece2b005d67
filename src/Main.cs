/*
 * Top-level menu state machine: each frame Update reads mainstate and reacts to touches on
 * GUIManager_Main buttons, and other components read mainstate to decide what to do. The same
 * buttons mean different things in each state; for example, Start begins play from the menu,
 * resumes from pause and restarts after game over. Transitions that end a run also write
 * LevelManager.levelstate directly.
 */
using UnityEngine;
using GooglePlayGames;

public class Main : MonoBehaviour {
	
	private static Main instance;
	
	public AudioClip Button;
	public MainStates mainstate;
	
	public static Main Instance {
		get { return instance; }
	}
	
	public bool gameCenter = false;
	
	public string URL_RATE_ANDROID = "https://play.google.com/store/apps/details?id=com.examplestudio.busgame";

	void Awake () {
		instance = this;

		//	Sem Bloqueio de Tela
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Android gets a larger orthographic size (12) than other platforms (10), so the camera
		// shows more of the scene vertically.
		if(Application.platform == RuntimePlatform.Android) {
			Camera.main.orthographicSize = 12.0f;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			Camera.main.orthographicSize = 10.0f;
		}
		else {
			Camera.main.orthographicSize = 10.0f;
		} // Default Ratio for Testing
	}

	void Start (){
		mainstate = MainStates.MENU;
		GSSdk.Instance.ShowBanner ();
		GSSdk.Instance.ShowSequence (0);
	}
	
	void Update (){
		if(mainstate == MainStates.MENU){
			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Start)){
				audio.PlayOneShot(Button);
				GSSdk.Instance.HideBanner ();
				mainstate = MainStates.GAME;
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Options)){
				audio.PlayOneShot(Button);
				mainstate = MainStates.SETTINGS;

			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Quit) || Input.GetKeyDown(KeyCode.Escape) ){
				audio.PlayOneShot(Button);
				
				GSSdk.Instance.ShowSequence (4);
				mainstate = MainStates.QUIT;
			}
		}
		if(mainstate == MainStates.PAUSE){
			// Sound is stopped every frame while paused; the GAME branch restarts level music
			// through PlayLevel.
			SoundManager.Instance.AllStop();

			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Start)){
				audio.PlayOneShot(Button);
				
				mainstate = MainStates.GAME;
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Options)){
				// In pause, the Options button restarts the run and the Leaderboard button returns
				// to the menu.
				audio.PlayOneShot(Button);
				
				mainstate = MainStates.RESTART;
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Leaderboard)){
				audio.PlayOneShot(Button);

				mainstate = MainStates.MENU;
				GSSdk.Instance.ShowSequence (0);
				GSSdk.Instance.ShowBanner ();
				// Leaving the level at GAMEOVER makes LevelManager reload it from LOAD when play
				// next starts.
				LevelManager.Instance.levelstate = LevelManager.LevelStates.GAMEOVER;
			}
		}
		else if(mainstate == MainStates.QUIT){
			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_Quit_Yes)){
				audio.PlayOneShot(Button);
				
				Application.Quit();
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_Quit_No)){
				audio.PlayOneShot(Button);
				
				mainstate = MainStates.MENU;
			}
		}
		else if(mainstate == MainStates.SETTINGS){
			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_MusicOnOff)){
				audio.PlayOneShot(Button);
				
				// One toggle flips both flags and saves them together.
				Preferences.Instance.fxEnabled = !Preferences.Instance.fxEnabled;
				Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;

				Preferences.Instance.SaveConfigs();

				
			}
			else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Leaderboard)){
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
			} // Main Menu Back
			else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Quit)){
				audio.PlayOneShot(Button);
				
				mainstate = MainStates.MENU;
			}
		}
		else if(mainstate == MainStates.TUTORIAL){
			// Returning from the tutorial lands in settings.
			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_TutorialButton)){
				audio.PlayOneShot(Button);
				
				mainstate = MainStates.SETTINGS;
			}
		}
		else if(mainstate == MainStates.GAME){
			// Called every frame; PlayLevel only starts tracks that are not already playing.
			SoundManager.Instance.PlayLevel();
		}
		else if(mainstate == MainStates.GAMEOVER){
			SoundManager.Instance.AllStop();
			
			if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Start)){
				audio.PlayOneShot(Button);
				
				GamePlayer.anim = true;
				GamePlayer.anim1 = true;
				GamePlayer.animPlay = false;
				
				mainstate = MainStates.RESTART;
				// The level is moved off GAMEOVER (left there by CallGameEnd) so that
				// LevelManager's RESTART branch, which acts only when levelstate is not GAMEOVER,
				// runs and starts its delayed reload.
				LevelManager.Instance.levelstate = LevelManager.LevelStates.PAUSE;
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Options)){
				audio.PlayOneShot(Button);
	
				mainstate = MainStates.MENU;

				GSSdk.Instance.ShowSequence (0);
				GSSdk.Instance.ShowBanner ();
				LevelManager.Instance.levelstate = LevelManager.LevelStates.GAMEOVER;
				
			}else if(InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Leaderboard)){
				
			}
		}
	}

	/// <summary>
	/// Called by LevelManager.CallGameEnd as the game-over screen appears.
	/// </summary>
	public void CallAdFullScreen1(){
		GSSdk.Instance.ShowSequence (3);
	}
	
	public enum MainStates{
		MENU,
		GAME,
		PAUSE,
		RESTART,
		SETTINGS,
		TUTORIAL,
		GAMEOVER,
		SCORE,
		QUIT
	}
}

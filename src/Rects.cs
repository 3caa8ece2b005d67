/*
 * Serializable set of named screen rectangles for the quit dialog, main menu, settings,
 * instructions, game-over screen, buttons, coin and pause, edited as one inspector field.
 */
using UnityEngine;
using System.Runtime;

/// <summary>
/// This attribute lets Unity show and save the struct's fields in the inspector.
/// </summary>
[System.Serializable]
public struct Rects {
	
	public Rect RECT_Screen;
	public Rect RECT_Quit;
	public Rect RECT_Quit_BG;
	public Rect RECT_Quit_YES;
	public Rect RECT_Quit_NO;
	public Rect RECT_MainMenu_Start;
	public Rect RECT_MainMenu_Options;
	public Rect RECT_MainMenu_Leaderboard;
	public Rect RECT_Settings_Music;
	public Rect RECT_Settings_MusicOnOff;
	public Rect RECT_Settings_Share;
	public Rect RECT_Settings_More;
	public Rect RECT_Settings_Instruc;
	public Rect RECT_Settings_Back;
	public Rect RECT_Instruc_Back;
	public Rect RECT_GameOver_AdLink;
	public Rect RECT_GameOver_Back;
	public Rect RECT_BtnForeground;
	public Rect RECT_BtnBackground;
	public Rect RECT_Coin;
	public Rect RECT_Pause;

}

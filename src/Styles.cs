/*
 * Serializable struct holding one GUIStyle per menu, sound, quit-dialog and pause control, plus
 * Rect fields for some of them, so a single value can be edited in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct Styles
{
	public GUIStyle stylePlay;
	public GUIStyle styleOptions;
	public GUIStyle styleLeaderboard;
	public GUIStyle styleQuit;
	public GUIStyle styleShare;
	public GUIStyle styleMore;
	public GUIStyle styleSoundsOn;
	public GUIStyle styleMusic;
	public GUIStyle styleSoundsOff;
	public GUIStyle stileResume;
	public GUIStyle styleRestart;
	public GUIStyle styleMainMenu;
	public GUIStyle styleQuitYes;
	public GUIStyle styleQuitNo;
	public GUIStyle stylePause;
	/// <summary>
	/// HideInInspector keeps these public Rects serialized but hides them from the Inspector, so
	/// only the styles above are editable there.
	/// </summary>
	[HideInInspector]
	public Rect rectPlay;
	[HideInInspector]
	public Rect rectOptions;
	[HideInInspector]
	public Rect rectLeaderboard;
	[HideInInspector]
	public Rect rectQuit;
	[HideInInspector]
	public Rect rectSoundsControl;
	[HideInInspector]
	public Rect recMusic;
	[HideInInspector]
	public Rect recPause;
	[HideInInspector]
	public Rect recQuitYes;
	[HideInInspector]
	public Rect recQuitNo;
}

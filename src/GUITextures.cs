/*
 * Serializable bundle of legacy GUITexture and GUIText references plus UI Text labels for
 * distance, score and coins, so a single inspector field holds them all.
 */
using UnityEngine;
using System.Runtime;
using UnityEngine.UI;


[System.Serializable]
public struct GUITextures {

	public GUITexture	GUI_MainMenu;
	public GUITexture	GUI_Quit;

	public GUITexture	GUI_BtnForeground;
	public GUITexture	GUI_BtnBackground;

	public GUITexture	GUI_Settings_Tutorial;
	public GUITexture	GUI_Tutorial;
	
	public GUIText		GUI_YouScore;
	public GUIText 		GUI_Score1;
	public GUIText 		GUI_Score2;
	public GUIText 		GUI_Score3;
	public Text 		Distance;
	public Text			Score;
	public Text			Coins;
}

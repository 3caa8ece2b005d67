/*
 * Pressing G switches to a 640×1136 window and saves a PNG named with the screen size and a
 * counter kept in PlayerPrefs. The counter goes up after each capture, so file names don't repeat
 * across sessions.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour {

    string resolution;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        if (Input.GetKeyDown(KeyCode.G))
        {

            Screen.SetResolution(640, 1136, false);

           resolution = "" + Screen.width + "X" + Screen.height;

            Application.CaptureScreenshot("ScreenShot-" +resolution+"-"+ PlayerPrefs.GetInt("number",0) + ".png");
            
            PlayerPrefs.SetInt("number",PlayerPrefs.GetInt("number",0) +1);

        }
	
	}
}

/*
 * Fades the logo in over one second and loads the MainMenu scene asynchronously after two seconds,
 * or at once while the left mouse button is held. Escape quits, and the screen is kept from
 * sleeping.
 */
using UnityEngine;

public class SpalshScreen : MonoBehaviour {

    public GameObject logo;
	// Use this for initialization
	void Start () {

        Invoke("loadMenuLevel",2f);
        iTween.FadeTo(logo, 1, 1);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


    void loadMenuLevel()
    {

        Application.LoadLevelAsync("MainMenu");

    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {

            loadMenuLevel();
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}

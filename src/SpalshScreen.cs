/*
 * Fades the logo in over one second and loads the MainMenu scene asynchronously after two seconds,
 * or at once while the left mouse button is held. Escape quits, and the screen is kept from
 * sleeping.
 */
using UnityEngine;

public class SpalshScreen : MonoBehaviour {

    public GameObject logo;
    bool isLoading;
	// Use this for initialization
	void Start () {

        Invoke("loadMenuLevel",2f);
        iTween.FadeTo(logo, 1, 1);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


    void loadMenuLevel()
    {
        // The load starts once, whether the mouse or the 2 s Invoke calls first.
        if (isLoading) return;
        isLoading = true;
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

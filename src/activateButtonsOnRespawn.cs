/*
 * On each enable, turns on every object in buttons when the stored control choice is 0 (buttons);
 * with the accelerometer, they are left as they are.
 */
using UnityEngine;

public class activateButtonsOnRespawn : MonoBehaviour {

    public GameObject[] buttons;
	// Use this for initialization
	void OnEnable () {
         //control Selection index 0  : buttons 1:Accelerometer

        if (PlayerPrefs.GetInt("ControlSlectionIndex", 0) == 0)
        {

            foreach (GameObject button in buttons)
            {
                button.SetActive(true);

            }

        }
	
	}
	

}

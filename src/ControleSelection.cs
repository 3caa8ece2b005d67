/*
 * Control selection panel, shown by PlayerSelection's Play. Releasing "Buttons" or "Accelerometer"
 * saves the choice as ControlSlectionIndex (0 buttons, 1 accelerometer), shows the loading panel
 * and hides this one.
 */
using UnityEngine;

public class ControleSelection : MonoBehaviour {

    public GameObject loadingParent;

    void OnEnable()
    {
        ButtonScript.buttonEvent += ButtonEvents;
    }
    void OnDisable()
    {
        ButtonScript.buttonEvent -= ButtonEvents;
    }

    void UP_Button_Action_Perfrom(string ButtonName)
    {
        switch (ButtonName)
        {
            case "Buttons":
                SelectControl(0);
                break;
            case "Accelerometer":
                SelectControl(1);
                break;
        }
    }

    void SelectControl(int index)
    {
        PlayerPrefs.SetInt("ControlSlectionIndex", index);
        loadingParent.SetActive(true);
        gameObject.SetActive(false);
    }

    void ButtonEvents(string buttonName, ButtonScript.ButtonStates buttonState)
    {
        if (buttonState == ButtonScript.ButtonStates.pressedUp)
        {
            UP_Button_Action_Perfrom(buttonName);
        }
    }
}

/*
 * Sits on each 3D button and raises buttonEvent with its object's name: pressedDown when the
 * button is pressed and pressedUp when it is released. Where a SameButtonTextures is enabled, the
 * button shows its pressed texture while held and its released texture afterwards.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

    public enum ButtonStates
    {
        pressedDown, pressedUp
    }

    public delegate void ButtonEvent(string buttonName, ButtonStates buttonState);
    public static event ButtonEvent buttonEvent;

    void OnMouseDown()
    {
        if (SameButtonTextures.Static) ShowTexture(SameButtonTextures.Static.SameButtonDown);
        if (buttonEvent != null) buttonEvent(name, ButtonStates.pressedDown);
    }

    void OnMouseUp()
    {
        if (SameButtonTextures.Static) ShowTexture(SameButtonTextures.Static.SameButtonUp);
        if (buttonEvent != null) buttonEvent(name, ButtonStates.pressedUp);
    }

    void ShowTexture(Texture texture)
    {
        MeshRenderer buttonRenderer = GetComponent<MeshRenderer>();
        if (buttonRenderer) buttonRenderer.material.mainTexture = texture;
    }
}

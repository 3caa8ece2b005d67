/*
 * Holds two button textures and exposes whichever instance was enabled last through Static.
 */
using UnityEngine;

public class SameButtonTextures : MonoBehaviour {

    public Texture SameButtonDown, SameButtonUp;
    public static SameButtonTextures Static;
    
    void OnEnable()
    {
        Static = this;
        
    }
}

/*
 * The runner's sounds: skateLoop plays while it is enabled, bgSound is the music, and
 * playSoundFromName plays the clip of that name once on this object's AudioSource. Static points
 * to the instance enabled last.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public static SoundController Static;
    public AudioSource skateLoop, bgSound;
    public AudioClip[] clips;

    void OnEnable()
    {
        Static = this;
    }

    public void playSoundFromName(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName) audio.PlayOneShot(clip);
        }
    }
}

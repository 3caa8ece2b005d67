/*
 * Waits 1.5 seconds after starting, then loads the "gameplay" scene in the background.
 */
using UnityEngine;

public class LoadingMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("PlayGame",1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PlayGame()
	{
		Application.LoadLevelAsync("gameplay");
	}
}

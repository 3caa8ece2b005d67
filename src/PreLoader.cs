/*
 * Stretches the splash GUITexture one pixel past each screen edge and loads scene 1 once
 * bannerTime seconds pass.
 */
using UnityEngine;

public class PreLoader : MonoBehaviour {
	
	public float bannerTime = 0.5f;
	public GUITexture banner;
	float timer;
		
	void Awake(){
		banner.pixelInset = new Rect(-1, -1, Screen.width + 2, Screen.height + 2);
		timer = 0;
	}
	
	void Update(){
		timer += (Time.deltaTime);
		if(timer > bannerTime){
			Application.LoadLevel(1);
		}
	}
	
	}

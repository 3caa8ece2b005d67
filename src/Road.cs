/*
 * Scrolls the road texture while the level is in GAME and, on a randomized timer, sends the first
 * idle Lamppost from each side's pool down the road. LevelManager writes speedRoll, zeroing it at
 * game end and restoring it at load. roadtimer and decorSpeed are computed from speedRoll only
 * once, in Start. Each pool holds numDecorations random decoration prefabs, parented to the road.
 */
using UnityEngine;
using System.Collections.Generic;

public class Road : MonoBehaviour {

	public MeshRenderer mesh;
	public float size = 243;
	public float speedRoll;
	
	public GameObject [] decorations;
	public int numDecorations;
	public List<Lamppost> o_right;
	public List<Lamppost> o_left;
	
	private int index;
	private Vector3 decorPositionLeft;
	private Vector3 decorPositionRight;
	
	private float timer;
	private float roadtimer;
	private float decorSpeed;
	private bool lefting;
	
	private bool hasCreated;
	private bool hasLoaded;
	
	void Start () {
		// This simplifies to textureScale.y / (2 × speedRoll); with size 243, texture scale 10 and
		// speedRoll 1, roadtimer is 5 s and decorSpeed is 12.15.
		roadtimer = size / (2.0f * speedRoll * (size/mesh.material.mainTextureScale.y));
		
		decorSpeed = speedRoll * (size/mesh.material.mainTextureScale.y)/2.0f;
		
		decorPositionLeft = new Vector3(-8.5f, -3 ,100);
		decorPositionRight = new Vector3(8.5f, -3 ,100);
		
		mesh.material = new Material(mesh.material);
		if(decorations.Length > 0){
			Transform mTransform = transform;
			
			int random = 0;
			Vector3 hiddenPosition = new Vector3(-120, 0, 0);
			
			for(int i = 0; i < numDecorations; i++){
				random = Random.Range(0, decorations.Length);
				o_left.Add(((GameObject)Instantiate(decorations[random], hiddenPosition, Quaternion.identity)).GetComponent<Lamppost>());
				o_left[i].transform.parent = mTransform;
				
				random = Random.Range(0, decorations.Length);
				o_right.Add(((GameObject)Instantiate(decorations[random], hiddenPosition, Quaternion.identity)).GetComponent<Lamppost>());
				o_right[i].transform.parent = mTransform;
			}
		}
	}
	
	void Update () {	
		
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			
			timer+=Time.deltaTime;
			if(timer > roadtimer){
				Create();
				// The timer restarts at a random value in [0, 0.9 × roadtimer), so the next spawn
				// comes after 0.1 to 1 roadtimer.
				timer = 0 + Random.Range(0, roadtimer*0.9f);
			}
			
			mesh.material.mainTextureOffset -= new Vector2(0.0f, speedRoll * Time.deltaTime);
					
			// Shifting the offset by a whole 10 keeps it bounded without a visible jump in a
			// repeating texture.
			if (mesh.material.mainTextureOffset.y < -10.0f) {
				mesh.material.mainTextureOffset += new Vector2(0, 10.0f);
			}
			
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.LOAD){
			StartLamps();
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			hasLoaded = true;
		}
	}
	void StartLamps(){
		if(hasLoaded){
			return;	
		}
		
		hasLoaded = true;
	}
	
	void Create(){
		hasCreated = false;
		index = 0;
		
		while(index < o_left.Count){
			if(!o_left[index].isActive){
				o_left[index].Activate(decorPositionLeft, decorSpeed);
				hasCreated = true;
				break;
			}
			index++;
		}
					
		hasCreated = false;
		index = 0;
		
		while(index < o_right.Count){
			if(!o_right[index].isActive){
				o_right[index].Activate(decorPositionRight, decorSpeed);
				hasCreated = true;
				break;
			}
			index++;
		}
	}
}

/*
 * Pooled pickup that LevelManager places with Activate. While the level is in GAME, an active
 * pickup moves toward negative z with gravity and spins. It parks itself at x -120 once it passes
 * LevelManager.disablerPoint, when it is collected, or when the level reaches GAMEOVER.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	public CharacterController controller;
	public ParticleSystem starsystem;
	public float speedAcceleration;
	
	Vector3 linearVector;
	
	Transform mTransform;
	public bool isActive;
	
	void Start () {
		mTransform = transform;
		
		Desactive();
	}
	
	void Update () {
		
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			
			if(isActive){
				
				starsystem.enableEmission = true;
				
				if(mTransform.position.z < LevelManager.disablerPoint){
					Desactive();
				}else{
				
					linearVector = Vector3.zero;
					linearVector.z -= speedAcceleration * Time.deltaTime;
					linearVector.y += Physics.gravity.y * Time.deltaTime;
					
					controller.Move(linearVector);
					mTransform.Rotate(Vector3.up * Time.deltaTime * 200);		
				}
			}
		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Desactive();
		}
	}

	public void Activate(Vector3 position){
		// LevelManager activates freshly instantiated pickups at once, before Start has run, so
		// the transform is cached here too.
		if(mTransform == null){
			mTransform= transform;
		}
		
		mTransform.position = position;
		
		isActive = true;
	}
	
	public void Desactive(){
		isActive = false;
		starsystem.enableEmission = false;
		mTransform.position = new Vector3(-120, 0, 0);
	}
	
	public void CallDestroy(){
		Desactive();
	}
}

/*
 * Obstacle car that, while active and the level is in GAME, moves toward negative z at its set
 * speed through its CharacterController, adds a fixed downward gravity step and spins its wheels.
 * Activate places and starts it. Deativate parks it at (-100,0,0), and this happens at Start, past
 * LevelManager.disablerPoint and on GAMEOVER. CallDerrapada decays the speed to zero over time.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	public CharacterController controller;
	public float speedAcceleration;
	private Vector3 linearVector;
	public float wheelAcceleration= 10f;
	
	public Transform[] F_Wheels = new Transform[4];
	
	private Transform mTransform;
	private int mI;
	private int numOfWheels;
	public  bool isActive;
	
	void Start () {	
		mTransform = transform;
		numOfWheels = F_Wheels.Length;
		wheelAcceleration = speedAcceleration * 8;
		Deativate();
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && isActive )
		{
			if(mTransform.position.z < LevelManager.disablerPoint)
			{
				Deativate();
				mTransform.position = new Vector3(-100,0,0);
				return ;
			}
		
			linearVector = Vector3.zero;
			// Example: speed 20 at deltaTime 0.02 moves 0.4 back in z and 0.196 down; the gravity
			// step is recomputed each frame, not accumulated.
			linearVector.z -= speedAcceleration * Time.deltaTime;
			linearVector.y += Physics.gravity.y * Time.deltaTime;
			controller.Move(linearVector);
		
			mI = 0;
			while(mI < numOfWheels)
			{
				// Unassigned wheel slots are skipped, so the array may be partly empty.
				if(F_Wheels[mI])
				{
					F_Wheels[mI].Rotate(wheelAcceleration * 10 * Time.deltaTime , 0, 0, Space.Self);
				}
				mI++;
			}
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
			Deativate();
	}
	
	public void Activate(Vector3 position, float speed)
	{
		//initial position
		if(mTransform == null)
		{
				mTransform = transform;
		}
		
		mTransform.position = position;	
		speedAcceleration = speed;
        isActive = true;
		wheelAcceleration = -speedAcceleration * 8;
	}
	
	public void Deativate()
	{
		isActive = false;
		mTransform.position = new Vector3(-100,0,0);
	}
	
	/// <summary>
	/// Zeroes both speeds but leaves isActive set, so Update still applies the gravity step each
	/// frame.
	/// </summary>
	public void CallDestroy()
	{
		wheelAcceleration = 0;
		speedAcceleration = 0;
	}
	
	/// <summary>
	/// Must be run as a coroutine; each of ten steps, 0.08 s apart, halves the speed, so 20 falls
	/// to about 0.02 before both values are forced to zero.
	/// </summary>
	public IEnumerator CallDerrapada()
	{
		for(int i = 0; i < 10 ; i++){
			wheelAcceleration = -speedAcceleration  / 2;
			speedAcceleration = speedAcceleration / 2;
			yield return new WaitForSeconds(.08f);
		}
		speedAcceleration = 0;
		wheelAcceleration = 0;
	}
}

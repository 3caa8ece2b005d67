/*
 * Player car singleton. While the level is in GAME and Activate has set Working, each frame adds
 * distance and score, turns InputManager steering into a sideways step held inside ±limit, tilts
 * the car by that step, spins the wheels and moves through the CharacterController with a fixed
 * gravity step. ApplyDamage begins a crash: it sets the static animPlay flag, starts
 * LevelManager's game-end coroutine and stops steering, while Update keeps playing the short crash
 * motion. Activate resets counters and flags for a new run.
 */
using UnityEngine;
using System.Collections;

public class GamePlayer : MonoBehaviour {
	
	#region CONSTs:
	#endregion
	#region PUBLIC  Variables
    private static GamePlayer instance;
    private static bool isCrashed;
	
	
	public CharacterController controller;
	public AudioSource motor_sound;
	public GameObject RagCar;
	public int Coins;
	public int Score;
    public float Distance;
    private float fScore;
	private int currAnimIndex;
	private Animation mAnimation;
	public Vector3 linearVector;
	private bool Working;
	public static  bool anim; 
	public static  bool anim1;  
	public static bool animPlay;
	
	public GameObject[] F_Wheels = new GameObject[4];
	public float wheelAcceleration= 10;
    public float torqueAcceleration = 10;
    public float maxrotor = 10;
	public float limit = 4.5f;
	private string[] clips = new string[]{"drive-loop", "drive-left", "drive-right"};
	private string currState = "drive-loop";
	#endregion


	#region METODOS DE UNITY
	void Awake()
	{
		anim = true;
		anim1 = true;
		animPlay = false;
        instance = this;		
	}
	
	// Use this for initialization
	void Start () {
        Coins = 0;
        Score = 0;
        fScore = 0;
        Distance = 0;	
		isCrashed = false;
	}
	// Update is called once per frame
	void Update () {
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && Working )
		{
			PlayCarSound();
			linearVector = Vector3.zero;
			Distance += Time.deltaTime * 42f;
	
            fScore += Time.deltaTime * 10f;
            // Score is the truncated fScore, which also receives coin bonuses: 3 s of play (30)
            // plus one coin (25) gives 55.
            Score = (int)fScore;
			
			// A nonzero accelerometer reading takes precedence; the keys are read only when it is
			// exactly 0.
			if(InputManager.GetAccelerometer() != 0f)
			{
				linearVector.x = (torqueAcceleration * InputManager.GetAccelerometer()*Time.deltaTime);
			}
			else if(InputManager.GetLeftPressed())
			{
				linearVector.x += torqueAcceleration * Time.deltaTime;
			}
			else if(InputManager.GetRightPressed())
			{
				linearVector.x -= torqueAcceleration * Time.deltaTime;				
			}
			
			// Blocks only outward steps past ±limit, so the car can still steer back toward the
			// centre.
			if(linearVector.x >0)
			{
				if(transform.position.x > limit)
				{
					linearVector.x = 0;
				}
			}
			if(linearVector.x <0)
			{
				if(transform.position.x <  -limit)
				{
					linearVector.x = 0;
				}
			}
			
			if(linearVector.x >0)
			{
				if(currState != clips[2])
				{
					currState = clips[2];
				}
			}
			else if(linearVector.x < 0)
			{
				if(currState != clips[1])
				{
					currState = clips[1];
				}
			}
			else if(currState != clips[0])
			{
				currState = clips[0];
			}
			
			linearVector.y += Physics.gravity.y * Time.deltaTime;
			
			// Tilt is maxrotor times the step relative to a full key step: a key gives ±maxrotor
			// degrees, an accelerometer reading of 0.5 gives half, and a blocked step gives 0.
			transform.localRotation = Quaternion.Euler(0,0 , maxrotor*(linearVector.x/(torqueAcceleration*Time.deltaTime)));
			
			// Every entry must be assigned, as each is used without a null check.
			foreach(GameObject wheel in F_Wheels)
			{
				wheel.transform.Rotate(wheelAcceleration * 100 * Time.deltaTime , 0, 0, Space.Self);
			}
			controller.Move(linearVector);
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
		{
			StopCarSound();
			Deactivate();
		}

		//GameOver 
		
		if(animPlay){
			if(anim){
				Quaternion rot = transform.rotation;
				rot.z -= 0.06f;
				transform.rotation = rot;
				StartCoroutine(waitanimEnd());
			}
			
			if(anim1){
				
				Vector3 po = transform.position;
				po.x +=0.05f;
				transform.position = po;
				
				StartCoroutine(waitanimEnd1());
			}
		}
		
	}
	#endregion
	
	public void ApplyDamage()
	{
		SoundManager.Instance.PlayCrash();
		Handheld.Vibrate();
		animPlay = true;
		// The game-end coroutine is started on this component, so it runs on the player's object.
		StartCoroutine(LevelManager.Instance.CallGameEnd());
		Deactivate();
	}
	
	public void AddCoin()
	{
		Coins += 25;
		fScore += 25;
		SoundManager.Instance.PlayCoin();
	}
	
	public void AddSack()
	{
		Coins += 100;
		fScore  += 100;
		SoundManager.Instance.PlayBag();
	}
	
	#region CarSound
	/// <summary>
	/// Called every frame in GAME; the isPlaying check keeps the clip from restarting each frame.
	/// </summary>
	public void PlayCarSound()
	{
		if(Preferences.Instance.musicEnabled && !motor_sound.isPlaying)
		motor_sound.Play();
	}
	
	
	
	public void StopCarSound()
	{
		motor_sound.Stop();
	}
	#endregion
	
	/// <summary>
	/// Restores the start position and the crash flags so a later crash can play its motion again.
	/// </summary>
	public void Activate()
	{
		Coins = 0;
		fScore = 0;
        Score = 0;
        Distance = 0;	
		transform.position = new Vector3(0,-2, -6);
		Working = true;
		isCrashed = false;
		anim = true;
		anim1 = true;
		animPlay = false;
	}
	
	public void Deactivate()
	{
		Working = false;
		isCrashed = true;
	}
	
	private IEnumerator waitanimEnd()
    {
		yield return new WaitForSeconds(0.1f);       
        anim = false;
    }
	
	private IEnumerator waitanimEnd1()
    {
		yield return new WaitForSeconds(0.7f);       
        anim1 = false;
    }
	
	#region GETsANDSETS
	 public static GamePlayer Instance
    {
	     get { return instance; }
    }
	
	/// <summary>
	/// True from Deactivate until the next Activate or Start.
	/// </summary>
	public static bool IsCrashed
    {
	     get { return isCrashed; }
    }
	#endregion
}

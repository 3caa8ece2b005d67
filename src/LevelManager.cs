/*
 * Runs a level as a state machine that follows Main.mainstate: LOAD resets spawn timing and road
 * speed and activates the player, GAME spawns waves on a timer, and a RESTART from Main passes
 * through GAMEOVER before a delayed return to LOAD. Cars, coins and sacks are pooled in lists
 * filled in Awake; each spawn reuses the first idle entry and grows the list only when none is
 * free. Each wave picks a CallArray pattern whose x offsets place cars and pickups at
 * spawndistance, and car speed rises and the wave interval shrinks as the player's coin count
 * grows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class LevelManager : MonoBehaviour {
	
	/// <summary>
	/// Mathf.Log is called with this as its base, so both difficulty formulas use the natural
	/// logarithm.
	/// </summary>
	public const float EulerNumber = 2.71828182846f;
	
	private int AdTrigger;
	
	private static LevelManager instance;
	public static int disablerPoint = -23;
	
	public float spawndistance = 20.0f;
	
	public LevelStates levelstate;
	
	public static LevelManager Instance {
		get { return instance; }
	}
	
	public bool Logged {
		get {
			return mLogged;
		}
	}
	
	bool mLogged = false;
	
	public Road road;
	float roadspeed;
	
	public GameObject player;
	public GameObject [] enemys;
	public GameObject add_clock;
	public GameObject add_coin;
	public GameObject add_sack;
	
	public CallArray [] callArray;
	
	public float spawntimed;
	public float spawntimer;
	
	int randomarray;
	int randomenemy;
	int lastarray;
	int lastenemy;
	
	int addcall;
	int addon;
	
	int i;
	int index;
	float speed;
	
	Vector3 position;
	
	bool hasCreated;
	
	GamePlayer mplayer;
	List<Enemy> cars;
	List<PowerUp> coins;
	List<PowerUp> sacks;
	
	int carslast;
	int coinslast;
	int clockslast;
	int sackslast;
	
	void Awake() {
		addon = 0;
		addcall = 0;
		
		instance = this;
		
		position = new Vector3(50, 0, 0);
		cars = new List<Enemy>();
		coins = new List<PowerUp>();
		sacks = new List<PowerUp>();
		
		mplayer = ((GameObject)Instantiate(player, new Vector3(0, 0, -6), Quaternion.identity)).GetComponent<GamePlayer>();
	
		randomenemy = 0;
		
		// Prewarms the car pool with one instance of each enemy prefab in order; randomenemy
		// simply steps through the array and wraps.
		for(int i = 0; i < enemys.Length; i++){
			cars.Add(((GameObject)Instantiate(enemys[randomenemy], position, Quaternion.identity)).GetComponent<Enemy>());
			randomenemy++;
			if(randomenemy == enemys.Length){
				randomenemy = 0;
			}
		}
			
		index = 0;
		while(index < 3){
			coins.Add(((GameObject)Instantiate(add_coin, position, Quaternion.identity)).GetComponent<PowerUp>());
			index++;
		}
		
		index = 0;
		while(index < 2){
			sacks.Add(((GameObject)Instantiate(add_sack, position, Quaternion.identity)).GetComponent<PowerUp>());
			index++;
		}
	}

	void Start (){
		AdTrigger = 0;
		levelstate = LevelStates.LOAD;
		roadspeed = road.speedRoll;
		Social.localUser.Authenticate ((bool success) => {
			mLogged = success;
			Debug.Log ("Success: " + mLogged);
		});
	}
	
	void Update () {
		if(Main.Instance.mainstate == Main.MainStates.GAME){
			if(levelstate == LevelStates.LOAD){
				// spawntimer starts at 2 seconds, so the first wave comes two seconds after load;
				// CreateArray then overwrites it.
				spawntimed = 0;
				spawntimer = 2.0f;

				// Restores the speed captured in Start, because CallGameEnd sets it to zero.
				road.speedRoll = roadspeed;

				mplayer.Activate ();
					
				levelstate = LevelStates.GAME;	
			}
			
			else if(levelstate == LevelStates.GAME){
				
				spawntimed+=Time.deltaTime;
				if(spawntimed >= spawntimer){
					CreateArray();
					spawntimed = 0;
				}
			
				if(!GamePlayer.IsCrashed && InputManager.GetTouchOn(GUIManager_Main.Instance.GUI_Game_Pause)){
					GSSdk.Instance.ShowSequence (2);
					Main.Instance.mainstate = Main.MainStates.PAUSE;
					levelstate = LevelStates.PAUSE;
				}
			}
		
			else if(levelstate == LevelStates.GAMEOVER){
				// GAMEOVER seen while Main is back in GAME means a new run was started from the
				// menu, so the level reloads.
				levelstate = LevelStates.LOAD;
			}
			else if(levelstate == LevelStates.PAUSE){
				levelstate = LevelStates.GAME;
			}
		}
		else if(Main.Instance.mainstate == Main.MainStates.RESTART){
			// The guard makes this fire once per restart; DelayedChange waits 0.25 s, giving
			// PowerUp, Road and RagDestruction frames to react to GAMEOVER before the level
			// returns to LOAD.
			if(levelstate != LevelStates.GAMEOVER){
				levelstate = LevelStates.GAMEOVER;
				StartCoroutine(DelayedChange());
			}
		}
	}
		
	/// <summary>
	/// Only every third call spawns anything, and twelve coins come before each sack: when addon is
	/// 11, the twelfth coin raises it to 12, so the next spawn is a sack and addon returns to 0.
	/// The slot used last time is skipped.
	/// </summary>
	public void CallAddOn(Vector3 position){
		addcall++;
		if(addcall >= 3){
			if(addon >= 12){
				hasCreated = false;
				index = 0;
				
				while(index < sacks.Count){
					if(!sacks[index].isActive && sackslast != index){
						sacks[index].Activate(position);
						hasCreated = true;
						sackslast = index;
						break;
					}
					index++;
				}
				
				if(!hasCreated){
					sacks.Add(((GameObject)Instantiate(add_sack, position, Quaternion.identity)).GetComponent<PowerUp>());
					index = sacks.Count-1;
					
					sacks[index].Activate(position);
				}
				
				addon = 0;
			}else{
				hasCreated = false;
				index = 0;
				
				while(index < coins.Count){
					if(!coins[index].isActive && coinslast != index){
						coins[index].Activate(position);
						hasCreated = true;
						coinslast = index;	
						break;
					}
					index++;
				}
				
				if(!hasCreated){
					coins.Add(((GameObject)Instantiate(add_coin, position, Quaternion.identity)).GetComponent<PowerUp>());
					index = coins.Count-1;
					
					coins[index].Activate(position);
				}
				
				addon++;
			}
			addcall = 0;
		}
	}
	
	public void CreateArray(){
		// Random.Range with ints excludes the upper bound. A repeat of the last pattern is bumped
		// to the next index with wraparound: length 4, last 3, roll 3 gives 4, which wraps to 0.
		randomarray = Random.Range(0, callArray.Length);
		
		if(randomarray == lastarray){
			randomarray++;
			if(randomarray == callArray.Length){
				randomarray = 0;
			}
		}
		
		lastarray = randomarray;
		
		//Enemys
		if(callArray[randomarray].enemy_position.Length > 0){
			for(i = 0; i < callArray[randomarray].enemy_position.Length; i++){	
				
				randomenemy = Random.Range(0, enemys.Length);
				
				if(randomenemy == lastenemy){
					randomenemy++;
					if(randomenemy == enemys.Length){
						randomenemy = 0;
					}
				}
				
				lastenemy = randomenemy;
				
				hasCreated = false;
				// Speed is 32 + 3 ln(1 + coins/50), times a random 1 to 1.25: 0 coins gives 32 to
				// 40, and 50 coins gives about 34.1 to 42.6.
				speed = (32.0f + 3.0f * Mathf.Log(1.0f + (GamePlayer.Instance.Coins / 50.0f), EulerNumber)) * Random.Range(1.0f, 1.25f);
				position = new Vector3(callArray[randomarray].enemy_position[i], 0, spawndistance);

				index = 0;
				while(index < cars.Count){
					if(!cars[index].isActive){
						cars[index].Activate(position, speed);
						hasCreated = true;
						break;
					}
					index++;
				}
				if(!hasCreated && enemys.Length > 0){
					cars.Add(((GameObject)Instantiate(enemys[randomenemy], position, Quaternion.identity)).GetComponent<Enemy>());
					
					index = cars.Count-1;
					
					cars[index].Activate(position, speed);
				}
				// The wave interval is 0.8 − 0.15 ln(1 + coins/50), which is 0.8 s at 0 coins and
				// about 0.70 s at 50.
				spawntimer = 0.8f - 0.15f * Mathf.Log(1.0f + (GamePlayer.Instance.Coins / 50.0f), EulerNumber);
			}
		}
		
		//Coins
		if(callArray[randomarray].addcall_position.Length > 0){
			for(i = 0; i < callArray[randomarray].addcall_position.Length; i++){	
				// Each position goes through CallAddOn's counter, so two calls in every three
				// spawn nothing.
				CallAddOn(new Vector3(callArray[randomarray].addcall_position[i], 0, spawndistance));				
				
			}
		}
		
		
	}
	
	/// <summary>
	/// The score is inserted and saved before the one-second wait. Main and the pooled objects only
	/// see GAMEOVER after that wait.
	/// </summary>
	public IEnumerator CallGameEnd(){
		
		Preferences.Instance.InsertScore(GamePlayer.Instance.Coins);
		Preferences.Instance.SaveConfigs();
		
		road.speedRoll = 0;
		
		StopAllCars();
		
		yield return new WaitForSeconds(1.0f);	
		
		Main.Instance.mainstate = Main.MainStates.GAMEOVER;
		Main.Instance.CallAdFullScreen1();
		levelstate = LevelStates.GAMEOVER;
	}
	
	public void StopAllCars(){
		foreach(Enemy car in cars){
			// Only cars within 2 units either side of the player's x start CallDerrapada.
			if(car.transform.position.x <= GamePlayer.Instance.transform.position.x + 2){
				if(car.transform.position.x >= GamePlayer.Instance.transform.position.x - 2){
					StartCoroutine(car.CallDerrapada());
				}
			}
		}
	}
	
	IEnumerator DelayedChange(){
		
		yield return new WaitForSeconds(0.25f);
		mplayer.Deactivate();
		Main.Instance.mainstate = Main.MainStates.GAME;
		levelstate = LevelStates.LOAD;
	}
	
	public enum LevelStates{
		LOAD,
		GAME,
		PAUSE,
		RESTART,
		GAMEOVER
	}
	
}

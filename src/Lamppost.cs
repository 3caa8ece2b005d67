/*
 * Scrolling lamppost that, while the level is in GAME, moves its transform toward negative z at
 * the speed given to Activate, with no collision or gravity. Desactive switches its light off and
 * parks it at (-120,0,0); this happens at Start, past LevelManager.disablerPoint, on GAMEOVER and
 * through CallDestroy.
 */
using UnityEngine;

public class Lamppost : MonoBehaviour {
	
	#region PUBLIC Vars
	public Light slight;
	public bool isActive;
	#endregion
	
	#region PRIVATE vars
	private float speedAcceleration;
	private Vector3 linearVector;
	#endregion


	#region METODOS DE UNITY
	// Use this for initialization
	void Start () {
		Desactive();
	}

	// Update is called once per frame
	void Update () {
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME )
		{
			if(transform.position.z < LevelManager.disablerPoint)
			{
				Desactive();
				return ;
			}
		
			linearVector = Vector3.zero;
			linearVector.z -= speedAcceleration * Time.deltaTime;
		
			transform.position += linearVector;
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
			Desactive();
	}
	#endregion
	
	#region METODOS
	public void Activate(Vector3 position, float speedAcceleration)
	{
		transform.position = position;
		this.speedAcceleration = speedAcceleration;
		isActive = true;
		slight.enabled = true;
	}
	
	public void Desactive()
	{
		isActive = false;
		slight.enabled = false;
		transform.position = new Vector3(-120,0,0);
	}
	
	public void CallDestroy()
	{
		Desactive();
	}
	#endregion
}

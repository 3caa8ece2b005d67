/*
 * Drives a ragdoll rigidbody at a fixed velocity and destroys it once it passes z -13 during play,
 * or when the level reaches GAMEOVER.
 */
using UnityEngine;

public class RagDestruction : MonoBehaviour {

	private float rforce = 2.0f;
	private float rforceAbs = 2.0f;

	static float force = 2.0f;
	void Update () {
	
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			if(transform.position.z < -13){
				Destroy(gameObject);
				return;
			}
		}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Destroy(gameObject);
		}
		
		// Velocity is reapplied every frame; for example, rforce -3 gives (-3, 0.6, 3).
		rigidbody.velocity = new Vector3(rforce, rforceAbs/5, rforceAbs);
	}
	
	public void SetVelocity(float rforce, float angular) {
		this.rforce = rforce;
		this.rforceAbs = Mathf.Abs(rforce);
		rigidbody.velocity = new Vector3(rforce, 0, this.rforceAbs);
		rigidbody.angularVelocity = new Vector3(-angular, 0, 0);
	}
}

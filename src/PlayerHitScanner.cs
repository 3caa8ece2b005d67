/*
 * Trigger handler for the player's hit volume: by tag, an enemy found on the collider's root is
 * removed and damages the player, while a coin or sack is credited and its parent PowerUp is
 * parked.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour {

	public GamePlayer player;
	
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "Enemy"){
			collider.transform.root.GetComponent<Enemy>().CallDestroy();
			player.ApplyDamage();
		}
		else if(collider.gameObject.tag == "Coin"){
			player.AddCoin();
			collider.transform.parent.GetComponent<PowerUp>().CallDestroy();
			
		}else if(collider.gameObject.tag == "Sack"){
			player.AddSack();
			collider.transform.parent.GetComponent<PowerUp>().CallDestroy();
			
		}
	}
}

/*
 * Destroys any object whose collider enters this object's trigger; Start and Update are empty.
 */
using UnityEngine;

public class TriggerTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider other)
    {

        Destroy(other.gameObject);
    }
}

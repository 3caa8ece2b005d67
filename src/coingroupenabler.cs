/*
 * Hides every coin group, enables numberOfGroupsTobeEnabled + 1 random picks (e.g. 2 → three
 * picks), then destroys the groups still hidden. A group can be picked more than once, so fewer
 * distinct groups may remain.
 */
using UnityEngine;

public class coingroupenabler : MonoBehaviour {

    public GameObject[] coinGroups;
    public int numberOfGroupsTobeEnabled;

	// Use this for initialization
	void Start () {
	
        foreach(GameObject g in coinGroups)
        {

            g.SetActive(false);
        }


        for (int i = 0; i <=numberOfGroupsTobeEnabled; i++)
        {

            coinGroups[Random.Range(0, coinGroups.Length)].SetActive(true);
        
        }


        foreach (GameObject g in coinGroups)
        {
            if(!g.activeSelf)
                Destroy(g);

        }


	
	}
	

}

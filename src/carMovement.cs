/*
 * Moves a car forward and spins its wheels only while it is within 70 units of the player's last
 * recorded position. It stops when gameEnded fires. When no camera can see it any more, it adds 20
 * to the score and destroys its parent object.
 */
using UnityEngine;

public class carMovement : MonoBehaviour {

    public float Speed;
    public Transform[] wheels;
    private Transform carTrans;
    void OnEnable()
    {
        
            // The car listens only while enabled, so a crash freezes the active cars.
            PlayerController.gameEnded += onGameEnd;
    }

    void OnDisable()
    {
        
        PlayerController.gameEnded -= onGameEnd;
    }

    void onGameEnd(object obj, System.EventArgs args)
    {

        Speed = 0f;
    }


	// Use this for initialization
	void Start () {

        Debug.Log("Car created");
        carTrans = this.transform;
	}

    // Update is called once per frame
    void Update()
    {

        if (Vector3.Distance(PlayerController.thisPosition,carTrans.position)<70f)
        {
            carTrans.Translate(Vector3.forward * Speed * Time.deltaTime);
            foreach (Transform wheel in wheels)
            {

                // Wheels turn Speed degrees per frame, and a Speed of 0 after the game ends stops
                // both the car and its wheels.
                wheel.Rotate(Speed, 0, 0);
            }
        }
        

    }


    void OnBecameInvisible() {

        InGameUIController.Static.inGameScoreCount +=20;
       
        Destroy(transform.parent.gameObject);
    
    }
}

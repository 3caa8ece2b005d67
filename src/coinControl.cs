/*
 * A coin flies to the player (PlayerController.thisPosition) once the player has touched it
 * (moveToPlayer), or while magnet power is on and the player is within magnetDistance, and is
 * removed when it gets there.
 */
using UnityEngine;

public class coinControl : MonoBehaviour {

    public static bool isONMagetPower;
    public bool moveToPlayer;
    public float magnetDistance = 10f, flySpeed = 30f;

    void Update()
    {
        float distance = Vector3.Distance(PlayerController.thisPosition, transform.position);
        if (moveToPlayer || (isONMagetPower && distance < magnetDistance))
        {
            if (distance <= flySpeed * Time.deltaTime)
            {
                Destroy(gameObject);
                return;
            }
            transform.position += (PlayerController.thisPosition - transform.position) * (flySpeed * Time.deltaTime / distance);
        }
    }
}

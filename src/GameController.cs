/*
 * Game-wide state that the player reads: whether the game is paused, and the coin multiplier that
 * multiplier pickups raise. Static points to the instance enabled last.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public static GameController Static;
    public bool isGamePaused;
    public int CoinMultipler = 1;

    void OnEnable()
    {
        Static = this;
    }
}

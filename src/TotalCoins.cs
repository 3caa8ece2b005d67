/*
 * Holds the saved coin total (PlayerPrefs "TotalCoins") and shows it on this object's TextMesh.
 * SubtractCoins lowers the total, saves it and shows it. Static points to the instance enabled
 * last.
 */
using UnityEngine;

public class TotalCoins : MonoBehaviour {

    public static TotalCoins Static;
    public int totalCoins;

    void OnEnable()
    {
        Static = this;
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        ShowCoins();
    }

    public void SubtractCoins(int coins)
    {
        totalCoins -= coins;
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        ShowCoins();
    }

    void ShowCoins()
    {
        GetComponent<TextMesh>().text = "" + totalCoins;
    }
}

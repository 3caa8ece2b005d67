/*
 * Character picker. Previous and Next cycle a static index through the texture arrays and swap the
 * player and skateboard textures. PlayerInfo then shows the name and price, saves the choice under
 * "PlayerIndex", and shows Play or Buy based on the saved purchase flag. Buy compares TotalCoins
 * with the price and either opens the BuyPlayer confirmation with the price in
 * BuyPlayer.playerCost or shows the not-enough-coins panel. Play moves on to the control selection
 * panel.
 */
using UnityEngine;

public class PlayerSelection : MonoBehaviour
{
	
	/// <summary>
	/// Shared with BuyPlayer, which uses it to build the purchase key; Start resets it to 0.
	/// </summary>
	public static int player_Index;
			
	public Material playerMaterial;
	public Material skateBoard;
	
	/// <summary>
	/// Both arrays are read at the same index, so skateBoardTex needs at least as many entries as
	/// playerTextures.
	/// </summary>
	public Texture[] playerTextures;
	public Texture[] skateBoardTex;
	
	public TextMesh playerName;
	public TextMesh playerCost;
	
	public GameObject playButton;
	public GameObject buyButton;
	
	public GameObject buyPlayerParent;
	public GameObject inAppMenu;
	public GameObject loadingParent;
	
	public GameObject UnsufficentCoinsParent;
	public GameObject ControleSelectionParent;
	public GameObject mainMenuParent;
	
	void OnEnable()
	{
		// Only switches Play on for an owned character; otherwise the buttons keep whatever
		// PlayerInfo last set. After a purchase in BuyPlayer returns here, Play shows at once.
		if(PlayerPrefs.GetInt("Player"+player_Index+"_Purchased",0) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}
		
		ButtonScript.buttonEvent += ButtonEvents;
	}
	void OnDisable()
	{
		ButtonScript.buttonEvent -= ButtonEvents;
	}
	void Start () 
	{
		player_Index = 0;
		// Assigning mainTexture changes the shared material, so every object that uses it shows
		// the new skin.
		playerMaterial.mainTexture = playerTextures[player_Index];
		skateBoard.mainTexture = skateBoardTex[player_Index];
		PlayerInfo();
	
	}
	
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			gameObject.SetActive(false);
			mainMenuParent.SetActive(true);
		}
	}
	void Down_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Previous":
		{
			break;
		}
		case "Next":
		{
			break;
		}
		case "Buy":
		{
			break;
		}
		case "Play":
		{
			
			break;
		}
		}
	}
	
	void UP_Button_Action_Perfrom(string ButtonName)
	{
		switch(ButtonName)
		{
		case "Previous":
		{
			PreviousPlayer();
			break;
		}
		case "Next":
		{
			NextPlayer();
			break;
		}
		case "Buy":
		{
			PurchagePlayer();
			break;
		}
		case "Play":
		{
			ControleSelectionParent.SetActive(true);
			gameObject.SetActive(false);
			
			break;
		}
		case "Back":
		{
			mainMenuParent.SetActive(true);
			gameObject.SetActive(false);
			break;
		}	
		
		}
	}
	
	void NextPlayer()
	{
		player_Index ++;
		// Wraps around: with 5 textures, index 4 plus one becomes 0.
		if(player_Index > playerTextures.Length -1) 
		{
			player_Index = 0;
		}
		playerMaterial.mainTexture = playerTextures[player_Index];
		skateBoard.mainTexture = skateBoardTex[player_Index];
		PlayerInfo();
	}
	void PreviousPlayer()
	{
		player_Index --;
		// Wraps the other way: with 5 textures, stepping back from 0 gives 4.
		if(player_Index < 0) 
		{
			player_Index = playerTextures.Length -1;
		}
		playerMaterial.mainTexture = playerTextures[player_Index];
		skateBoard.mainTexture = skateBoardTex[player_Index];
		
		PlayerInfo();
	}
	
	/// <summary>
	/// "PlayerIndex" is saved on every view, so it always holds the last character shown. Index 0
	/// is free and always playable, indexes 1 to 4 check their purchase flags, and any other index
	/// changes nothing.
	/// </summary>
	void PlayerInfo()
	{
		switch(player_Index)
		{
		case 0:
		{
			PlayerPrefs.SetInt("PlayerIndex", 0);
			playerName.text ="Hitler";
			playerCost.text ="Free";
			
			playButton.SetActive(true);
			buyButton.SetActive(false);
			Debug.Log("select player" + player_Index);
			break;
		}
		case 1:
		{
			PlayerPrefs.SetInt("PlayerIndex", 1);
			playerName.text ="Stalin";
			playerCost.text ="1000";
			if(PlayerPrefs.GetInt("Player1_Purchased",0) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}else
		{
			playButton.SetActive(false);
			buyButton.SetActive(true);
		}
			break;
		}
		case 2:
		{
			PlayerPrefs.SetInt("PlayerIndex", 2);
			playerName.text ="Alexander";
			playerCost.text ="4000";
			if(PlayerPrefs.GetInt("Player2_Purchased",0) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}else
		{
			playButton.SetActive(false);
			buyButton.SetActive(true);
		}
			break;
		}
		case 3:
		{
			PlayerPrefs.SetInt("PlayerIndex", 3);
			playerName.text ="Napoleon";
			playerCost.text ="7000";
			if(PlayerPrefs.GetInt("Player3_Purchased",0) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}else
		{
			playButton.SetActive(false);
			buyButton.SetActive(true);
		}
			break;
		}
		case 4:
		{
			PlayerPrefs.SetInt("PlayerIndex", 4);
			playerName.text ="Rajini";
			playerCost.text ="10000";
			if(PlayerPrefs.GetInt("Player4_Purchased",0) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}else
		{
			playButton.SetActive(false);
			buyButton.SetActive(true);
		}
			break;
		}
		}
	}
	/// <summary>
	/// Prices here match the text PlayerInfo shows. With 4500 coins at index 2 (cost 4000), the
	/// confirmation opens with playerCost set to 4000. At index 3 (cost 7000), the not-enough-coins
	/// panel appears instead. Index 0 matches no case, so Buy does nothing for it.
	/// </summary>
	void PurchagePlayer()
	{
		switch(player_Index)
		{
		case 1:
		{
			if(TotalCoins.Static.totalCoins >= 1000)
			{
				BuyPlayer.playerCost = 1000;
				buyPlayerParent.SetActive(true);
				gameObject.SetActive(false);
				UnsufficentCoinsParent.SetActive(false);
			}else
			{
				buyButton.SetActive(true);
				UnsufficentCoinsParent.SetActive(true);
			}
			break;
		}
		case 2:
		{
			if(TotalCoins.Static.totalCoins >= 4000)
			{
				BuyPlayer.playerCost = 4000;
				buyPlayerParent.SetActive(true);
				gameObject.SetActive(false);
				UnsufficentCoinsParent.SetActive(false);
			}else
			{
				buyButton.SetActive(true);
				UnsufficentCoinsParent.SetActive(true);
			}
			break;
		}
		case 3:
		{
			if(TotalCoins.Static.totalCoins >= 7000)
			{
				BuyPlayer.playerCost = 7000;
				buyPlayerParent.SetActive(true);
				gameObject.SetActive(false);
				UnsufficentCoinsParent.SetActive(false);
			}else
			{
				buyPlayerParent.SetActive(false);
				UnsufficentCoinsParent.SetActive(true);
			}
			break;
		}
		case 4:
		{
			if(TotalCoins.Static.totalCoins >= 10000)
			{
				BuyPlayer.playerCost = 10000;
				buyPlayerParent.SetActive(true);
				gameObject.SetActive(false);
				UnsufficentCoinsParent.SetActive(false);
			}else
			{
				buyPlayerParent.SetActive(false);
				UnsufficentCoinsParent.SetActive(true);
			}
			break;
		}
		case 5:
		{
			if(TotalCoins.Static.totalCoins >= 14000)
			{
				BuyPlayer.playerCost = 14000;
				buyPlayerParent.SetActive(true);
				gameObject.SetActive(false);
				UnsufficentCoinsParent.SetActive(false);
			}else
			{
				buyPlayerParent.SetActive(false);
				UnsufficentCoinsParent.SetActive(true);
			}
			break;
		}
		}
	}
	
	void ButtonEvents (string buttonName, ButtonScript.ButtonStates buttonState) 
	{
		
		switch(buttonState)
		{
		case ButtonScript.ButtonStates.pressedDown:
		{
			Down_Button_Action_Perfrom(buttonName);
			break;
		}
		case ButtonScript.ButtonStates.pressedUp:
		{
			UP_Button_Action_Perfrom(buttonName);
			break;
		}
		}		
	}
}

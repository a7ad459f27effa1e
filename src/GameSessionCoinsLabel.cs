/*
 * Shows the run's coin count and keeps it current by listening to the game's coin updates until
 * destroyed.
 */
using UnityEngine;

public class GameSessionCoinsLabel : MonoBehaviour
{
	UILabel label;

	void Start () 
	{
		label = GetComponent<UILabel>();
		SetCoins(MainGame.instance.coins);
		
		MainGame.instance.coinsUpdated += OnCoinsUpdated;
	}

	void OnCoinsUpdated(int coins)
	{
		SetCoins(coins);
	}
	
	void SetCoins(float coins)
	{
		label.text = "" + coins; 
	}

	public void OnDestroy()
	{
		// Unsubscribes so the game stops calling into a destroyed label.
		MainGame.instance.coinsUpdated -= OnCoinsUpdated;
	}
}

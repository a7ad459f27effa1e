using UnityEngine;

/// <summary>
/// Cancels the selection of the linked shop button.
/// </summary>
public class PowerupCancelButton : MonoBehaviour {

	/// <summary>
	/// The powerup shop button.
	/// </summary>
	public PowerupShopButton powerupShopButton;

	public void OnClick(){
		powerupShopButton.Cancel();
	}
}

using UnityEngine;

/// <summary>
/// A badge showing how many upgrades the player can afford, hidden when there are none.
/// </summary>
public class UpgradeNotification : MonoBehaviour {
	
	UILabel label;

	/// <summary>
	/// The first enable comes before Start, so the count is taken only after Start has set this
	/// flag.
	/// </summary>
	bool started = false;
	
	private void Awake(){
		label = GetComponentInChildren<UILabel>();
	}

	private void OnEnable(){
		if(started){
			int affordableUpgrades = MainController.instance.localPlayer.upgradeGroup.GetAffordableUpgradeCount();
			// The widgets are hidden, not this object, so OnEnable still runs when the parent is
			// enabled again.
			foreach(UIWidget widget in GetComponentsInChildren<UIWidget>(true)) {
				widget.enabled = affordableUpgrades > 0;
			}
			if(affordableUpgrades > 0) {
				label.text = affordableUpgrades.ToString();
			}
		}
	}
	
	private void Start () {
		started = true;
		OnEnable();
	}
}

/*
 * Forwards a click to the UpgradeEntry on this object or a parent; with no entry found, nothing
 * happens.
 */
using UnityEngine;

public class BuyUpgradeButton : MonoBehaviour {
	
	public void OnClick(){
		UpgradeEntry upgradeEntry = Utils.GameObjectUtils.FindComponentInSelfAndParent<UpgradeEntry>(gameObject);
		
		if(upgradeEntry != null){
			upgradeEntry.TryToPurchaseNextUpgrade();
		}
	}
}

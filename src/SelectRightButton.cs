/*
 * At Start, finds the PlayerSelectionScene on this object or a parent; each click selects the
 * penguin to its right.
 */
using UnityEngine;

public class SelectRightButton : MonoBehaviour {

	public PlayerSelectionScene playerSelectionScene;
	
	private void Start(){
		playerSelectionScene = Utils.GameObjectUtils.FindComponentInSelfAndParent<PlayerSelectionScene>(gameObject);
	}
	
	private void OnClick(){
		playerSelectionScene.SelectPenguinToTheRight();
	}
}

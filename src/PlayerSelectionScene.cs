/*
 * Character selection screen that builds a row of penguins, lets the player swipe the camera along
 * z, and snaps to one penguin on release. SelectPenguin saves the choice on the local player,
 * fires penguinSelectEvent and moves the camera. The unlock listener added in Start is removed in
 * OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;

public class PlayerSelectionScene : MonoBehaviour
{
	public Camera targetCamera;

	public FeedPostMenu penguinUnlockedFeedPostMenu;

	public GameObject leftButton;
	public GameObject rightButton;

	/// <summary>
	/// Penguins in creation order; their indices drive the left and right buttons.
	/// </summary>
	GameObject [] penguins;
	GameObject targetPenguin;
	Vector3 lastDragMousePosition;
	/// <summary>
	/// Screen-space mouse movement of the last drag frame, used on release to detect a flick.
	/// </summary>
	Vector3 dragSpeed;

	public string [] penguinSelectAnimationNames = new string [] {"select", "tinyjump", "wave", "bowing"};
	public float penguinSpacing = 4f;

	public event Action<PenguinDescription> penguinSelectEvent;
	
	void Start ()
	{
		if (InterstitialAdManager.IsReadyToShow ()) {
			InterstitialAdManager.Show ();
		}

		MainController.instance.AddGameEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);

		ClothingItemDatabase.EnsureDefaultItems (MainController.instance.localPlayer);
		
		PenguinDescription[] penguinDescriptions = PenguinDatabase.GetAllPenguinDescriptionsInShop();

		GameObject chosenPenguin = null;

		var penguinList = new List<GameObject> ();

		for(int i = 0; i < penguinDescriptions.Length; ++i)
		{
			PenguinDescription penguinDescription = penguinDescriptions[i];

			// Penguins that are not available in the shop are still listed when the player owns
			// them.
			if(penguinDescription.AvailableInShop() || MainController.instance.localPlayer.OwnsItem(penguinDescription))
			{
				GameObject newPenguin = MainController.instance.InstantiateGameObjectUnderRootScene("CharacterSelection/selection_penguin");
				SelectionPenguinController selectionPenguinController = newPenguin.GetComponent<SelectionPenguinController>();
				selectionPenguinController.SetPenguinDescription(penguinDescription);
				
				penguinList.Add(newPenguin);

				selectionPenguinController.PlayAnimation("idle");

				// The last selected penguin wins over a default found earlier; a default is taken
				// only while nothing is chosen yet.
				if(penguinDescription == MainController.instance.localPlayer.lastSelectedPenguin)
				{
					chosenPenguin = newPenguin;
				}
				else if(chosenPenguin == null && penguinDescription.isDefault)
				{
					chosenPenguin = newPenguin;
				}
			}
		}
		
		penguins = penguinList.ToArray ();
		
		Utils.GameObjectUtils.PositionInGrid(penguins, Vector3.zero, 0, 0, penguinSpacing);
		
		// Falls back to the first listed penguin when neither a saved nor a default penguin was
		// found.
		if(chosenPenguin == null)
		{
			chosenPenguin = penguins[0];
		}
		
		Vector3 cameraPosition = targetCamera.transform.position;
		// Starts the camera 5 units short of the chosen penguin along z, so the non-instant
		// selection below tweens it into place.
		cameraPosition.z = chosenPenguin.transform.position.z - 5;
		targetCamera.transform.position = cameraPosition;
		
		SelectPenguin(chosenPenguin, false);

		Utils.CameraUtils.FadeCamera(0.2f);
	}

	void OnUnlockPenguin (GameEvents.UnlockPenguinEvent unlockPenguinEvent)
	{
		penguinUnlockedFeedPostMenu.Activate ();
		penguinUnlockedFeedPostMenu.SetPenguin (unlockPenguinEvent.penguinDescription);
	}
	
	public void SelectPenguin (GameObject newPenguin, bool instant)
	{
		// Animation, the saved choice, the event and the sound happen only on a change. The camera
		// and buttons refresh on every call, which pulls the camera back after a drag that lands
		// on the same penguin.
		if(newPenguin != targetPenguin)
		{
			targetPenguin = newPenguin;
			
			SelectionPenguinController selectionPenguinController = targetPenguin.GetComponent<SelectionPenguinController>();
			// Plays a random select animation and queues idle to follow it.
			selectionPenguinController.PlayAnimation(penguinSelectAnimationNames[Utils.RandomUtils.RangeInt(0, penguinSelectAnimationNames.Length)]);
			selectionPenguinController.QueueAnimation("idle");
			
			PenguinDescription penguinDescription = selectionPenguinController.penguinDescription;
			MainController.instance.localPlayer.lastSelectedPenguin = penguinDescription;
			
			if(penguinSelectEvent != null)
			{
				penguinSelectEvent(penguinDescription);
			}
			
			selectionPenguinController.PlaySound();
		}
		
		FocusCameraOnPenguin (targetPenguin, instant);

		RefreshLeftRightButtons ();
	}
	
	public PenguinDescription GetSelectedPenguin ()
	{
		return MainController.instance.localPlayer.lastSelectedPenguin;
	}
	
	public SelectionPenguinController GetSelectoinPenguinController ()
	{
		if (targetPenguin != null) {
			return targetPenguin.GetComponent<SelectionPenguinController>();
		}
		
		return null;
	}
	
	PenguinDescription GetSelectedPenguinDescription ()
	{
		SelectionPenguinController selectionPenguinController = targetPenguin.GetComponent<SelectionPenguinController>();
		return selectionPenguinController.penguinDescription;
	}
	
	void FocusCameraOnPenguin (GameObject penguin, bool instant)
	{
		Vector3 position = targetCamera.transform.position;
		// Only z follows the penguin; the camera keeps its x and y.
		position.z = penguin.transform.position.z;
		FocusCameraOnPosition (position, instant);
	}
	
	void FocusCameraOnPosition (Vector3 targetPosition, bool instant)
	{
		if (instant)
		{
			targetCamera.transform.position = targetPosition;
		}
		else
		{
			// Stops any running tween first so two tweens do not fight; the move takes 1 second.
			iTween.Stop(targetCamera.gameObject);
			iTween.MoveTo(targetCamera.gameObject, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "z", targetPosition.z, "time", 1));
		}
	}
	
	public GameObject GetClosestPenguin (Vector3 point)
	{
		// Needs at least one penguin; on a tie, the earlier penguin is kept.
		GameObject closestPenguin = penguins[0];
		float closestPenguinDistanceSqr = (closestPenguin.transform.position - point).sqrMagnitude;
		
		for(int i = 1; i < penguins.Length; ++i)
		{
			float distanceSqr = (penguins[i].transform.position - point).sqrMagnitude;
			if(distanceSqr < closestPenguinDistanceSqr)
			{
				closestPenguin = penguins[i];
				closestPenguinDistanceSqr = distanceSqr;
			}
		}
		
		return closestPenguin;
	}

	public void SelectPenguinToTheLeft ()
	{
		if (targetPenguin != null) {
			int currentPenguinIndex = GetTargetPenguinIndex();
			int newPenguinIndex = currentPenguinIndex + 1;
			if (newPenguinIndex < penguins.Length) {
				SelectPenguin(penguins[newPenguinIndex], false);
			}
		}
	}

	public void SelectPenguinToTheRight ()
	{
		if (targetPenguin != null) {
			int currentPenguinIndex = GetTargetPenguinIndex();
			int newPenguinIndex = currentPenguinIndex - 1;
			if (newPenguinIndex >= 0) {
				SelectPenguin(penguins[newPenguinIndex], false);
			}
		}
	}

	void RefreshLeftRightButtons ()
	{
		int penguinIndex = GetTargetPenguinIndex ();
		
		// With three penguins at index 0, right is hidden and left is shown; at index 2 it is the
		// reverse.
		rightButton.SetActive (penguinIndex > 0);
		leftButton.SetActive (penguinIndex < penguins.Length - 1);
	}

	int GetTargetPenguinIndex ()
	{
		return ArrayUtils.IndexOf (penguins, targetPenguin);
	}

	public bool IsPenguinLocked (PenguinDescription penguinDescription)
	{
		return penguinDescription.RequiresUnlock() && !MainController.instance.localPlayer.OwnsItem(penguinDescription);
	}
	
	public bool IsSelectedPenguinLocked ()
	{
		return IsPenguinLocked (GetSelectedPenguin ());
	}
	
	public void OnDrag ()
	{
		if(lastDragMousePosition != Input.mousePosition)
		{
			Vector3 mousePosition = Input.mousePosition;
			Vector3 cameraPosition = targetCamera.transform.position;
			// Both screen points are projected to the same depth, so the camera moves by the world
			// z distance the finger covered, in the opposite direction.
			cameraPosition.z += GetMousePositionInWorld(lastDragMousePosition).z - GetMousePositionInWorld(mousePosition).z;
			targetCamera.transform.position = cameraPosition;
			
			dragSpeed = mousePosition - lastDragMousePosition;
			
			lastDragMousePosition = mousePosition;
		}
		else
		{
			// A frame with no movement zeroes the speed, so a drag that stops before release is
			// not a flick.
			dragSpeed = Vector3.zero;
		}
	}

	public void OnPress (bool isDown)
	{
		if(isDown)
		{
			iTween.Stop(targetCamera.gameObject);
			
			lastDragMousePosition = Input.mousePosition;
			// A press without a drag must not reuse the speed of an earlier flick.
			dragSpeed = Vector3.zero;
		}
		else
		{
			Vector3 position = targetCamera.transform.position;
			// A flick of at least 10 pixels in x shifts the snap point by half the spacing. With
			// spacing 4, penguins lined up at z 4 and 8, and the camera at 5.5, a rightward flick
			// tests z 7.5 and lands on 8.
			if(dragSpeed.x >= 10)
			{
				position.z += penguinSpacing / 2;
			}
			else if(dragSpeed.x <= -10)
			{
				position.z -= penguinSpacing / 2;
			}
			
			SelectPenguin(GetClosestPenguin(position), false);
		}
	}
	
	Vector3 GetMousePositionInWorld (Vector3 mousePosition)
	{
		// Depth is the distance from the camera to the nearest point of this object's collider
		// bounds, so screen points map onto that surface.
		mousePosition.z = (base.collider.ClosestPointOnBounds(targetCamera.transform.position) - targetCamera.transform.position).magnitude;
		return targetCamera.ScreenToWorldPoint (mousePosition);
	}

	void OnApplicationPause(bool pause)
	{
		if (!pause) {
			// Resuming the app offers the daily reward.
			MainController.instance.TryShowingDailyReward();
		}
	}

	void OnDestroy()
	{
		MainController.instance.RemoveGameEventListener<GameEvents.UnlockPenguinEvent>(OnUnlockPenguin);
	}
}

/*
 * Shows exactly one of the three buy buttons or the play button for the penguin selected in the
 * parent PlayerSelectionScene. While enabled, the menu listens to the scene's penguinSelectEvent
 * and stores the chosen description. It re-evaluates the buttons whenever the selection changes or
 * a penguin is unlocked. The 3D camera is switched on while the menu is active and off when it is
 * disabled.
 */
using UnityEngine;

public class PenguinSelectionMenu : PurchaseMenuBase {
	
	public BuyPenguinButton buyPenguinButton;
	public BuyPenguinLikeButton buyPenguinLikeButton;
	public BuyPenguinCoinShopButton buyPenguinCoinShopButton;
	
	public GameObject playButton;

	public Camera camera3d;

	/// <summary>
	/// Holds only the three buy buttons, not playButton, so ShowBuyButton can hide all but one;
	/// RefreshBuyButton hides playButton itself before showing a buy button.
	/// </summary>
	private GameObject[] buyButtons;

	private PenguinDescription selectedPenguinDescription;

	/// <summary>
	/// Unity runs OnEnable before Start on first activation, so this flag keeps OnEnable's refresh
	/// from running before Start has set the camera and selection.
	/// </summary>
	private bool started = false;

	private PlayerSelectionScene _playerSelectionScene;

//--------------------------------------------------------------------------------------------//
	private void OnEnable(){
		if(started){
			RefreshBuyButton();
			camera3d.gameObject.SetActive(true);
			
			SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin());
			
		}
		
		playerSelectionScene.penguinSelectEvent += OnPenguinSelectEvent;
	}
	
	private void OnDisable(){
		if(camera3d != null && camera3d.gameObject != null){
			camera3d.gameObject.SetActive(false);
		}

		playerSelectionScene.penguinSelectEvent -= OnPenguinSelectEvent;
	}

	private void Awake(){
		buyButtons = new GameObject[3];
		buyButtons[0] = buyPenguinButton.gameObject;
		buyButtons[1] = buyPenguinLikeButton.gameObject;
		buyButtons[2] = buyPenguinCoinShopButton.gameObject;
	}

	// Use this for initialization
	void Start () {
		if(selectedPenguinDescription == null ){
			SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin() );
		}

		if(camera3d == null){
			camera3d = Camera.main;
		}
		camera3d.gameObject.SetActive(true);
		
		started = true;
	}
	
//--------------------------------------------------------------------------------------------//
	private void OnPenguinSelectEvent(PenguinDescription penguinDescription){
		SetSelectedPenguinDescription(penguinDescription);
	}


	/// <summary>
	/// Looked up on first use and cached, because OnEnable subscribes to the scene's event before
	/// Start has run.
	/// </summary>
	public PlayerSelectionScene playerSelectionScene{
		get{
			if(_playerSelectionScene == null){
				_playerSelectionScene = Utils.GameObjectUtils.FindComponentInSelfAndParent<PlayerSelectionScene>(gameObject);
			}
			
			return _playerSelectionScene;
		}
	}

	public void SetSelectedPenguinDescription(PenguinDescription selectedPenguinDescription){
		// An unchanged selection skips the refresh.
		if(this.selectedPenguinDescription != selectedPenguinDescription){
			this.selectedPenguinDescription = selectedPenguinDescription;
			RefreshBuyButton();
		}
	}
	
	private void RefreshBuyButton(){
		// A locked penguin gets the first matching unlock route: purchase, then the Facebook-like
		// requirement, then the best-value-coins requirement. A locked penguin matching none of
		// these, and any unlocked penguin, falls through to the play button.
		if(playerSelectionScene.IsPenguinLocked(selectedPenguinDescription)){
			playButton.SetActive(false);
			if(selectedPenguinDescription.IsPurchasable()){
				ShowBuyButton(buyPenguinButton.gameObject);
				buyPenguinButton.SetPenguinDescription(selectedPenguinDescription);
				return;
			} else if(selectedPenguinDescription.ContainsRequirement<Requirements.HasFacebookLikeRequirement>()){
				ShowBuyButton(buyPenguinLikeButton.gameObject);
				buyPenguinLikeButton.SetPenguinDescription(selectedPenguinDescription);
				return;
			} else if(selectedPenguinDescription.ContainsRequirement<Requirements.HasPurchasedBestValueCoinsRequirement>()){
				ShowBuyButton(buyPenguinCoinShopButton.gameObject);
				return;
			}
		}
		
		ShowBuyButton(playButton);
	}

	private void ShowBuyButton(GameObject buttonToShow){
		foreach(GameObject buyButton in buyButtons){
			if(buyButton != buttonToShow){
				buyButton.SetActive(false);
			}
		}

		buttonToShow.SetActive(true);
	}

	public void OnPenguinUnlocked(PenguinDescription penguinDescription){
		RefreshBuyButton();
	}

}

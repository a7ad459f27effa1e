/*
 * Lists the clothing items for the penguin chosen in the selection scene and lets the player
 * preview, buy, select and deselect them. CustomizationMenu rebuilds one ClothingItemEntry per
 * item whenever the selected penguin changes, and it answers which entry is previewing or
 * selected. An entry's state lives in two places: selection is the local player's used-item list,
 * while previewing exists only as the entry's background sprite name. ClothingItemBuyButton
 * forwards clicks to the entry found above it, and each entry finds its menu the same way, on
 * first use.
 */
using UnityEngine;
using Utils;
using Item;

public class ClothingItemBuyButton : PurchaseMenuElement
{
    public ClothingItemEntry clothingItemEntry;
    
    void Awake()
    {
        // The search starts at the parent, so the button must sit below a ClothingItemEntry.
        clothingItemEntry = GameObjectUtils.FindComponentInSelfAndParent<ClothingItemEntry>(transform.parent.gameObject);
    }
    
    void OnClick()
    {
        clothingItemEntry.TryToPurchase();
    }
}

public class ClothingItemEntry : PurchaseMenuElement
{
    public ClothingItemDescription clothingItemDescription;
    
    /// <summary>
    /// Besides being shown, previewSprite is the marker IsPreviewing compares against, so a preview
    /// and this sprite name cannot be told apart.
    /// </summary>
    public string selectedSprite = "PowerupContainerSelected";
    public string previewSprite = "PowerupContainerPreview";
    
    public UILabel nameLabel;
    public UILabel costLabel;
    public GameObject buyButton;
    public GameObject lockIcon;
    public Transform iconContainer;
    
    public UISprite buttonBackgroundSprite;
    
    public AudioClip buyAudioClip;
    public AudioClip selectAudioClip;
    public AudioClip cancelAudioClip;
    
    private CustomizationMenu _customizationMenu;
    /// <summary>
    /// Captured in Awake, before any state change, so Refresh and Cancel can restore the prefab's
    /// own background.
    /// </summary>
    private string defaultBackgroundSprite;
    
    private LocalPlayer localPlayer;
    
    void Awake()
    {
        localPlayer = MainController.instance.localPlayer;
        defaultBackgroundSprite = buttonBackgroundSprite.spriteName;
        
        // The buy button stays hidden until the item is previewed.
        SetBuyButtonActive(false);
    }
    
    public void OnEnable()
    {
        Refresh();
    }
    
    /// <summary>
    /// Cached after the first successful lookup; the entry must already be parented under a
    /// CustomizationMenu when this is first read.
    /// </summary>
    public CustomizationMenu customizationMenu
    {
        get {
            if (_customizationMenu == null) {
                _customizationMenu = GameObjectUtils.FindComponentInSelfAndParent<CustomizationMenu>(transform.parent.gameObject);
            }
            return _customizationMenu;
        }
    }
    
    public void SetClothingItemDescription(ClothingItemDescription clothingItemDescription)
    {
        this.clothingItemDescription = clothingItemDescription;
        Refresh();
    }
    
    /// <summary>
    /// Does nothing until a description is assigned, so the OnEnable call that comes before
    /// SetClothingItemDescription leaves the entry untouched.
    /// </summary>
    public void Refresh()
    {
        if (clothingItemDescription != null) {
            nameLabel.text = LocalizationUtils.Get(clothingItemDescription.name);
            costLabel.text = clothingItemDescription.cost.ToString();
            
            // Replaces the icon on every Refresh, and OnEnable also calls Refresh.
            GameObjectUtils.DestroyAllChildren(iconContainer);
            // A null icon leaves the container empty after the old icon was destroyed.
            var iconGameObject = GameObjectDatabase.instance.InstantiateGameObject(clothingItemDescription.iconName);
            if (iconGameObject != null) {
                GameObjectUtils.AttachGameObjectToParent(iconGameObject.transform, iconContainer, true);
            }
            
            // Selection is read from the player, so a refresh also replaces a preview sprite with
            // the default or selected one.
            if (IsSelected()) {
                SetButtonBackgroundSprite(selectedSprite);
            } else {
                SetButtonBackgroundSprite(defaultBackgroundSprite);
            }
            
            RefreshLock();
        }
    }
    
    public void RefreshLock()
    {
        // Owned items never show the lock. Unowned items show it only while the selected penguin
        // itself is locked.
        if (!localPlayer.OwnsItem(clothingItemDescription)) {
            // If the selected penguin is locked, clothes are not supposed to be able to get selected,
            // so we show the lock icon.
            lockIcon.SetActive(customizationMenu.playerSelectionScene.IsSelectedPenguinLocked());
        } else {
            lockIcon.SetActive(false);
        }
    }
    
    /// <summary>
    /// Succeeds only when the item is not already in use and the player holds an item for this
    /// description. Order matters: the previous selection is cancelled and any preview cleared
    /// before the new item is marked used, and only then are the penguin parts refreshed to show
    /// it.
    /// </summary>
    public bool TryToSelect()
    {
        if (!IsSelected()) {
            BaseItem item = localPlayer.FindItem(clothingItemDescription);
            if (item != null) {
            
                // Cancel the previously selected item
                ClothingItemEntry selectedClothingItem = customizationMenu.GetSelectedClothingItemEntry();
                if (selectedClothingItem != null) {
                    selectedClothingItem.Cancel();
                }
                
                customizationMenu.CancelPreviewingClothingItem();
                localPlayer.AddUsedItem(item);
                customizationMenu.RefreshSelectedPenguinParts();
                SetButtonBackgroundSprite(selectedSprite);
                
                return true;
            }
        }
        return false;
    }
    
    public bool IsSelected()
    {
        return localPlayer.IsItemUsed(clothingItemDescription);
    }
    
    public bool IsAffordable()
    {
        return localPlayer.CanAffordItem(clothingItemDescription);
    }
    
    public bool CanPurchase()
    {
        // True only when the player has enough coins and does not already own the item.
        return IsAffordable() && !localPlayer.OwnsItem(clothingItemDescription);
    }
    
    /// <summary>
    /// Creates a fresh item and hands it to the player. If PurchaseItem returns false, nothing else
    /// happens. On success the item is selected straight away, the buy button is hidden and an
    /// analytics event is logged. When the player cannot afford it, the not-enough-coins menu opens
    /// only if a purchase menu is attached.
    /// </summary>
    public bool TryToPurchase()
    {
        if (IsAffordable()) {
            BaseItem item = clothingItemDescription.CreateItem();
            if (localPlayer.PurchaseItem(item)) {
                
                TryToSelect();
                SetBuyButtonActive(false);
                
                if (buyAudioClip != null) {
                    NGUITools.PlaySound(buyAudioClip);
                }
				
				AnalyticsManager.AddEventParam("ItemId", clothingItemDescription.id.ToString());
				AnalyticsManager.LogEvent("PurchaseCustomization");
                
                return true;
            }
        } else if (purchaseMenuBase != null) {
            purchaseMenuBase.ShowNotEnoughCoinsMenu();
        }
        return false;
    }
    
    /// <summary>
    /// Handles three states in turn: a selected item is deselected, a previewed item returns to
    /// default, and any other item is selected if owned or previewed if not.
    /// </summary>
    public void OnClick()
    {   
        if (IsSelected()) {
            // Clears another entry's preview before deselecting this one, so the parts refresh
            // inside Cancel shows neither item.
            customizationMenu.CancelPreviewingClothingItem();
            Cancel();
            
            // Play cancel audio
            if (cancelAudioClip != null) {
                NGUITools.PlaySound(cancelAudioClip);
            }
        } else if (IsPreviewing()) {
            Cancel();
            
            // Play cancel audio
            if (cancelAudioClip != null) {
                NGUITools.PlaySound(cancelAudioClip);
            }
        } else {
            // Not selected
            if (localPlayer.OwnsItem(clothingItemDescription)) {
                // If the item is already purchased, just select it
                if (TryToSelect() && selectAudioClip != null) {
                    NGUITools.PlaySound(selectAudioClip);
                }
            } else {
                // If the item is not sold, then try to purchased the item if the player has enough coin
                customizationMenu.CancelPreviewingClothingItem();
                
                // Previewing hides the parts of the currently selected item and shows this item's
                // parts. It then marks this entry with the preview sprite and the buy button.
                var selectedPenguinController = customizationMenu.playerSelectionScene.GetSelectoinPenguinController();
                
                var clothingItem = customizationMenu.GetSelectedClothingItemEntry();
                if (clothingItem != null) {
                    selectedPenguinController.SetPenguinPartsVisible(clothingItem.clothingItemDescription.partNames, false);
                }
                
                selectedPenguinController.SetPenguinPartsVisible(clothingItemDescription.partNames, true);
                SetBuyButtonActive(true);
                SetButtonBackgroundSprite(previewSprite);
                
                // Play select audio
                if (selectAudioClip != null) {
                    NGUITools.PlaySound(selectAudioClip);
                }
            }
        }
    }
    
    /// <summary>
    /// Reverts whichever state applies. Deselecting removes the item from the player. A preview
    /// needs only a parts refresh from the player's used items, since previewing never touched
    /// them. In any other state nothing changes.
    /// </summary>
    public void Cancel()
    {
        if (IsSelected()) {
            MainController.instance.localPlayer.RemoveUsedItem(clothingItemDescription);
            customizationMenu.RefreshSelectedPenguinParts();
            SetButtonBackgroundSprite(defaultBackgroundSprite);
        } else if (IsPreviewing()) {
            SetBuyButtonActive(false);
            customizationMenu.RefreshSelectedPenguinParts();
            SetButtonBackgroundSprite(defaultBackgroundSprite);
        }
    }
    
    public bool IsPreviewing()
    {
        // Because this reads the sprite name, any call that changes the background also changes
        // the answer.
        return buttonBackgroundSprite.spriteName == previewSprite;
    }
    
    private void SetButtonBackgroundSprite(string spriteName)
    {
        buttonBackgroundSprite.spriteName = spriteName;
        buttonBackgroundSprite.MakePixelPerfect();
    }
    
    private void SetBuyButtonActive(bool active)
    {
        if (active) {
            // A locked penguin never gets a visible buy button, even while previewing.
            if (!customizationMenu.playerSelectionScene.IsSelectedPenguinLocked()) {
                buyButton.SetActive(active);
            }
        } else {
            buyButton.SetActive(false);
        }
    }
}

public class CustomizationMenu : MonoBehaviour
{
    public GameObject clothingItemButtonPrefab;
        
    private UIGrid grid;
    private UIDraggablePanel draggablePanel;
    
    private PenguinSelectionMenu _penguinSelectionMenu;
    
    private bool started;
    
    public SelectionPenguinController selectedPenguinController;
    
    private ClothingItemEntry[] clothingItemEntries;
    
    void Start()
    {
        draggablePanel = GetComponentInChildren<UIDraggablePanel>();
        grid = GetComponentInChildren<UIGrid>();
        
        var panel = draggablePanel.GetComponent<UIPanel>();
        NGUIUtils.SetUIPanelClippingWidthToScreenWidth(panel);
    
        // The first list is built here because the grid is only cached in Start, and Unity calls
        // OnEnable before Start. The started flag makes later enables do the rebuild instead.
        SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin());
        
        started = true;
    }
    
    void OnEnable()
    {
        if (started) {
            SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin());   
        }
        // Added on every enable and removed in OnDisable, so the handler is attached once while
        // the menu is active.
        playerSelectionScene.penguinSelectEvent += OnPenguinSelectEvent;
        
        AnalyticsManager.LogScreen("Customize Penguin Screen");
    }
    
    void OnDisable()
    {
        // Resets the penguin to its used items, which drops any preview that was showing when the
        // menu closed.
        RefreshSelectedPenguinParts();
        playerSelectionScene.penguinSelectEvent -= OnPenguinSelectEvent;
    }
    
    public PlayerSelectionScene playerSelectionScene
    {
        get {
            return penguinSelectionMenu.playerSelectionScene;
        }
    }
    
    public PenguinSelectionMenu penguinSelectionMenu
    {
        get {
            if (_penguinSelectionMenu == null) {
                _penguinSelectionMenu = GetComponent<PenguinSelectionMenu>();
            }
            return _penguinSelectionMenu;
        }
    }
    

    private void OnPenguinSelectEvent(PenguinDescription penguinDescription)
    {
        SetSelectedPenguinDescription(penguinDescription);
    }
    
    /// <summary>
    /// The preview is cancelled before the old entries are destroyed, because it exists only in an
    /// entry's sprite. Immediate destruction is used since Unity's Destroy is deferred, and
    /// ResetPosition would otherwise still lay out the old children.
    /// </summary>
    public void SetSelectedPenguinDescription(PenguinDescription selectedPenguinDescription)
    {
        CancelPreviewingClothingItem();
        
        // Initialize clothing items of each categories in the game
        selectedPenguinController = playerSelectionScene.GetSelectoinPenguinController();
        
        // Remove existing items
        grid.transform.DestroyAllChildrenImmediate();
        
        var penguinClothingItemDescriptions = ClothingItemDatabase.GetClothingItemDescriptionsForPenguin(selectedPenguinDescription.id);
        // Entry i holds description i, in the order the database returns them.
        clothingItemEntries = new ClothingItemEntry[penguinClothingItemDescriptions.Count];
        
        for (int i=0; i<penguinClothingItemDescriptions.Count; i++) {
            GameObject clothingItemEntry = GameObjectUtils.InstantiateGameObject(clothingItemButtonPrefab, grid.transform);
            ClothingItemEntry clothingItemEntryComponent = clothingItemEntry.GetComponent<ClothingItemEntry>();
            clothingItemEntryComponent.SetClothingItemDescription(penguinClothingItemDescriptions[i]);
            clothingItemEntries[i] = clothingItemEntryComponent;
        }
        
        ResetPosition();
    }
    
    /// <summary>
    /// Refreshes only the lock icons; the array stays null until the first list is built.
    /// </summary>
    private void OnPenguinUnlocked(PenguinDescription penguinDescription)
    {
        if (clothingItemEntries != null) {
            foreach (ClothingItemEntry clothingItemEntry in clothingItemEntries) {
                clothingItemEntry.RefreshLock();
            }
        }
    }
    
    public void ResetPosition()
    {
        grid.Reposition();
        draggablePanel.ResetPosition();
    }
    
    public void RefreshSelectedPenguinParts()
    {
        selectedPenguinController.RefreshPenguinParts();
    }
    
    /// <summary>
    /// Returns the first entry whose background is the preview sprite. OnClick cancels other
    /// previews before starting one, which keeps it to a single entry.
    /// </summary>
    public ClothingItemEntry GetPreviewingClothingItemEntry()
    {
        if (clothingItemEntries != null) {
            foreach (ClothingItemEntry clothingItemEntry in clothingItemEntries) {
                if (clothingItemEntry.IsPreviewing()) {
                    return clothingItemEntry;
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Needs clothingItemEntries to have been built; returns the first entry whose item the player
    /// has in use, or null.
    /// </summary>
    public ClothingItemEntry GetSelectedClothingItemEntry()
    {
        foreach (ClothingItemEntry clothingItemEntry in clothingItemEntries) {
            if (clothingItemEntry.IsSelected()) {
                return clothingItemEntry;
            }
        }
        return null;
    }
    
    public void CancelPreviewingClothingItem()
    {
        ClothingItemEntry clothingItemEntry = GetPreviewingClothingItemEntry();
        if (clothingItemEntry != null) {
            clothingItemEntry.Cancel();
        }
    }
    
    public void DeselectSelectedClothingItem()
    {
        ClothingItemEntry clothingItemEntry = GetSelectedClothingItemEntry();
        if (clothingItemEntry != null) {
            clothingItemEntry.Cancel();
        }
    }
}

/*
 * Base description for a playable penguin: subclass constructors fill in prefab paths, icon and
 * feed keys. This class adds a yearly shop window, clothing setup and a lazily built unlock
 * requirement, which RequiresUnlock and AvailableInShop combine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PenguinDescription : Description
{
	public string selectionPenguinName;
	public string ingamePenguinName;
	
	public string iconName;
	
	public bool hideInShop = false;
	public bool isDefault = false;

	/// <summary>
	/// Month and day give the start of the yearly window and the duration its length; a duration of
	/// 0 means the penguin is not time-limited.
	/// </summary>
	protected int shopAvailableMonth;
	protected int shopAvailableDay;
	protected int shopAvailableDurationDays;

	public string unlockFeedMessage;
	public string unlockFeedCaption;
	public string unlockFeedLinkText;
	public string unlockFeedLinkUrl;
	public string unlockFeedImageLinkUrl;
	
	private Requirements.Requirement _unlockRequirement;
	
	public PenguinDescription(int id) {
		this.id = id;
		this.limitCount = 1;
	}
	
	public DateTime GetShopAvailableDate(DateTime now){
		DateTime expireDate = GetShopExpireDate (now);
		return GetShopAvailableDateFromExpireDate (expireDate);
	}
	
	public DateTime GetShopAvailableDateFromExpireDate(DateTime expireDate){
		return expireDate.AddDays (-shopAvailableDurationDays);
	}
	
	public DateTime GetShopExpireDate(DateTime now){
		// Takes the window start in now's year plus the duration; once now reaches that point,
		// next year's window applies. With month 10, day 1 and 31 days, a now in month 11 gets
		// next year's expire date. This needs a valid month and day, so AvailableInShop calls it
		// only when IsTimeLimited is true.
		DateTime expireDate = new DateTime (now.Year, shopAvailableMonth, shopAvailableDay).AddDays (shopAvailableDurationDays);
		if (now >= expireDate) {
			expireDate = expireDate.AddYears(1);
		}
		return expireDate;
	}

	public void SetupPenguinParts(GameObject penguin)
	{
		// Setup clothing
		PenguinParts.HideAllExtraParts(penguin);
		List<ClothingItemDescription> penguinClothingItems = ClothingItemDatabase.GetClothingItemDescriptionsForPenguin(id);
		List<ClothingItemDescription> itemsToEquip = new List<ClothingItemDescription>();
		foreach (ClothingItemDescription desc in penguinClothingItems) {
			// Unused items are hidden first and used ones shown in a second loop, so a part shared
			// by both ends up visible.
			if (MainController.instance.localPlayer.IsItemUsed(desc))
				itemsToEquip.Add(desc);
			else
				PenguinParts.SetPartsVisible(penguin, desc.partNames, false);
		}
		foreach (ClothingItemDescription desc in itemsToEquip) {
			PenguinParts.SetPartsVisible(penguin, desc.partNames, true);
		}
	}
	
	public Requirements.Requirement unlockRequirement {
		get {
			// A null result is not cached, so CreateUnlockRequirement runs again on every access
			// for penguins without a requirement.
			if(_unlockRequirement == null) {
				_unlockRequirement = CreateUnlockRequirement();
			}
			return _unlockRequirement;
		}
	}
	
	public bool RequiresUnlock() {
		return IsPurchasable() || unlockRequirement != null;
	}
	
	protected virtual Requirements.Requirement CreateUnlockRequirement() {
		if(IsPurchasable()) {
			return new Requirements.OwnsItemInInventoryRequirement(this);
		}
		
		return null;
	}
	
	public bool ContainsRequirement<T> () where T : Requirements.Requirement
	{
		// Expects unlockRequirement to be non-null.
		return unlockRequirement.ContainsRequirement (typeof(T));
	}
		
	public bool AvailableInShop() {
		if(this.IsTimeLimited()) {
			DateTime now = DateTime.Now;
			DateTime expireDate = this.GetShopExpireDate(now);
			// Outside the span from expire minus duration up to expire the penguin is unavailable;
			// DateTime.Now is local time.
			if(now >= expireDate || now < this.GetShopAvailableDateFromExpireDate(expireDate)) {
				return false;
			}
		}
		return true;
	}

	public bool IsTimeLimited() {
		return this.shopAvailableDurationDays > 0;
	}
}

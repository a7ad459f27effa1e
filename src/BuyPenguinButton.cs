/*
 * Shop button for one penguin. SetPenguinDescription must be called first: it fills the cost label
 * and the time-limited notice and sets the penguin that a later click acts on. A click on a
 * penguin the player does not own buys it through the local player and sends OnPenguinUnlocked up
 * the hierarchy, then plays the owning purchase menu's buy sound. If the player cannot afford it,
 * that menu's not-enough-coins dialog opens instead.
 */
using UnityEngine;
using System;

public class BuyPenguinButton : PurchaseMenuElement
{   
    public UILabel costLabel;
    public UILabel timeLimitedLabel;
    /// <summary>
    /// The container is shown or hidden as a whole by whether the penguin is time limited, and only
    /// when timeLimitedLabel is assigned.
    /// </summary>
    public GameObject timeLimitedLabelContainer;
    
    private PenguinDescription penguinDescription;
    
    // * public methods
  
    public void SetPenguinDescription(PenguinDescription penguinDescription)
    {
        this.penguinDescription = penguinDescription;
        if(this.costLabel != null)
        {
            this.costLabel.text = penguinDescription.cost.ToString();
        }
        
        this.RefreshTimeLimitedLabel();
    }
    
    // * private methods
    
    private void RefreshTimeLimitedLabel()
    {
        if(this.timeLimitedLabel != null && this.penguinDescription != null)
        {
            if(penguinDescription.IsTimeLimited())
            {
                this.timeLimitedLabelContainer.SetActive(true);
                // Moves the expiry back one day so the label shows the last day the penguin can
                // still be bought; an expiry on the 15th shows the 14th. GetDateString must run
                // first, and the date it returns becomes the date replacement.
                Utils.LocalizationUtils.SetReplacementText("date", GetDateString(penguinDescription.GetShopExpireDate(DateTime.Now).AddDays(-1)));
                this.timeLimitedLabel.text = Utils.LocalizationUtils.Get("OnlyAvailableUntilDate");
            }
            else
            {
                this.timeLimitedLabelContainer.SetActive(false);
            }
        }
    }

    private string GetDateString(DateTime date)
    {
        // Fills the month and day placeholders and then resolves the localized date template. The
        // month name comes from a key built from the month number, so March gives Month3.
        Utils.LocalizationUtils.SetReplacementText("month", Utils.LocalizationUtils.Get("Month" +  date.Month));
        Utils.LocalizationUtils.SetReplacementText("day", date.Day.ToString());
        return Utils.LocalizationUtils.Get("Date");
    }
  
    // * event handlers
    
    public void OnClick()
    {
        if(!MainController.instance.localPlayer.OwnsItem(this.penguinDescription))
        {
            if(MainController.instance.localPlayer.CanAffordItem(this.penguinDescription))
            {
                MainController.instance.localPlayer.PurchaseItem(this.penguinDescription);
                SendMessageUpwards("OnPenguinUnlocked", this.penguinDescription, SendMessageOptions.DontRequireReceiver); 

                if(this.purchaseMenuBase != null && this.purchaseMenuBase.defaultBuyAudioClip != null)
                {
                    NGUITools.PlaySound(this.purchaseMenuBase.defaultBuyAudioClip);
                }
            }
            else if(this.purchaseMenuBase != null)
            {
                this.purchaseMenuBase.ShowNotEnoughCoinsMenu();
            }
        }
    }
}

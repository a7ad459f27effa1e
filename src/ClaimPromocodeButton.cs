/*
 * Redeems a promo code the player types in. The code is upper-cased and checked against the codes
 * already stored in the player's PromoCodesItem. A new code is posted with a random nonce to each
 * server URL in turn until one answers without a transport error. A reply that echoes the nonce
 * and names a known description grants that item, records the code, saves the game and shows a
 * thank-you alert. Any other reply shows the already-claimed-or-expired alert. A loading overlay
 * covers the whole request.
 */
using UnityEngine;
using System.Collections;
using Amazon.Device.Iap;

public class ClaimPromocodeButton : MenuElement
{
    public UIInput promocodeInput;
    /// <summary>
    /// LATEST is one past NO_DUPLICATE_CODE_CHECK, so it equals 1, and that value goes in the
    /// form's version field.
    /// </summary>
    private enum ClientVersion {NO_DUPLICATE_CODE_CHECK = 0, LATEST = ClientVersion.NO_DUPLICATE_CODE_CHECK + 1};
    
    // * private methods
    
    private void OnClick()
    {
        string code = this.promocodeInput.text;
        if(string.IsNullOrEmpty(code))
        {
            return;
        }

        // Upper-casing makes both the duplicate check and the stored codes ignore case, so abc12
        // and ABC12 count as the same code.
        code = code.ToUpper();
        
        if(this.IsCodeClaimed(code))
        {
            ShowDefaultErrorConfirmationAlert();
            this.promocodeInput.text = string.Empty;
        }
        else
        {
            // The coroutine runs on MainController rather than on this component, so disabling
            // this button does not stop the request.
            MainController.instance.StartCoroutine(this.Claim(code));
            this.promocodeInput.text = string.Empty;
        }
    }

    private bool IsCodeClaimed(string promocode)
    {
        PromoCodesItem promoCodesItem = GetPromoCodesItem();
        return promoCodesItem.IsCodeClaimed(promocode);
    }

    /// <summary>
    /// Returns the player's promo code record. On first use it creates one and adds it to the
    /// player.
    /// </summary>
    private PromoCodesItem GetPromoCodesItem()
    {
        PromoCodesDescription promoCodesDescription = DescriptionDatabase.FindDescription<PromoCodesDescription>();

        PromoCodesItem promoCodesItem = MainController.instance.localPlayer.FindItem(promoCodesDescription.id) as PromoCodesItem;
        if(promoCodesItem == null)
        {
            promoCodesItem = promoCodesDescription.CreateItem() as PromoCodesItem;
            MainController.instance.localPlayer.AddItem(promoCodesItem);
        }
        return promoCodesItem;
    }
    
    // * coroutines

    private IEnumerator Claim(string promocode)
    {
        this.uiController.ShowLoadingOverlay();

        WWWForm form = new WWWForm();
        form.AddField("version", (int)ClientVersion.LATEST);
        form.AddField("code", promocode);

        // The server must echo this random nonce. ParseResponse rejects any reply whose first
        // field differs from it.
        string nonce = Random.Range(0, int.MaxValue).ToString();
        form.AddField("nonce", nonce);

        string[] urls = new string[] {"https://promo.example/claim", "https://promo-proxy.example/claim"};
        bool success = false;

        // Tries each URL in order. The first response with no error is parsed and ends the loop,
        // and the connection error alert appears only when every URL fails.
        foreach(string url in urls)
        {
            WWW www = new WWW(url, form);
            yield return www;
            if(www.error == null)
            {
                ParseResponse(promocode, www.text, nonce);
                success = true;
                break;
            }
        }

        if(!success)
        {
           ShowConnectionErrorAlert();
        }

        this.uiController.HideLoadingOverlay();
    }
    
    private void ParseResponse(string promocode, string response, string nonce)
    {
        // The reply is either 0 or a nonce and a description id separated by a comma. For nonce
        // 42, the reply 42,7 grants description 7.
        if(response == "0") 
        {
            ShowDefaultErrorConfirmationAlert();
        }
        else
        {
            string[] split = response.Split(new char[] {','});
            if(split[0] == nonce)
            {
                int descriptionid;
                if(int.TryParse(split[1], out descriptionid))
                {
                    Description description = DescriptionDatabase.FindDescription(descriptionid);
                    if(description != null)
                    {
                        AddItem(description);
                        // The code is stored only after the item is granted, and SaveGame then
                        // persists both together.
                        StoreUsage(promocode);
                        MainController.instance.SaveGame();

                        Utils.LocalizationUtils.SetReplacementText("item", Utils.LocalizationUtils.Get(description.name));
                        MainController.instance.platform.showNativeAlert(Utils.LocalizationUtils.Get("ThankYou"), Utils.LocalizationUtils.Get("ItemHaveBeenAdded"), new string[] {Utils.LocalizationUtils.Get("OK")});
                      
                        AnalyticsManager.AddEventParam("ItemId", descriptionid.ToString());
                        AnalyticsManager.LogEvent("ClaimPromocodeSuccess");
                    }
                    else
                    {
                        ShowDefaultErrorConfirmationAlert();
                    }
                }
                else
                {
                    ShowDefaultErrorConfirmationAlert();
                }
            }
            else
            {
                ShowDefaultErrorConfirmationAlert();
            }
        }
    }
    
    /// <summary>
    /// First lets the description consume the grant into an item the player already has. Only when
    /// it does not is a new item created and added.
    /// </summary>
    private void AddItem(Description description)
    {
        if(!description.ConsumeItem(MainController.instance.localPlayer))
        {
            Item.BaseItem item = description.CreateItem();
            MainController.instance.localPlayer.AddItem(item);
        }
    }
    
    private void StoreUsage(string code)
    {
        PromoCodesItem promoCodesItem = GetPromoCodesItem();
        promoCodesItem.AddCode(code);
    }
  
    private void ShowConnectionErrorAlert()
    {
        MainController.instance.platform.showNativeAlert(null, Utils.LocalizationUtils.Get("ConnectionFailedPleaseTryAgainLater"), new string[] {Utils.LocalizationUtils.Get("OK")});
    }

    private void ShowDefaultErrorConfirmationAlert()
    {
        MainController.instance.platform.showNativeAlert(null, Utils.LocalizationUtils.Get("CodeAlreadyClaimedOrExpired"), new string[] {Utils.LocalizationUtils.Get("OK")});
    }
}

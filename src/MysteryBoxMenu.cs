/*
 * Opens a mystery box. The box's description picks a reward, whose icon and name are shown and
 * which is granted to the local player. The menu is then activated and the optional sound plays.
 * If no reward is picked, nothing is shown or granted.
 */
using UnityEngine;

public class MysteryBoxMenu : MonoBehaviour
{
    public AudioClip soundEffect;
    public UISprite itemSprite;
    public UILabel itemName;
    public MenuBase menuBase;

    // * public methods

    public void ShowAndAddMysteryBoxItem(Item.BaseItem mysteryBoxItem)
    {
        MysteryBoxDescription mysteryBoxDescription = mysteryBoxItem.description as MysteryBoxDescription;
        
        ChallengeRewardItem rewardItem = mysteryBoxDescription.PickItem();
        
        if(rewardItem != null)
        {
            Description description = rewardItem.itemDescription;
            this.itemSprite.spriteName = description.GetIconName();
            this.itemSprite.MakePixelPerfect();
            string text = description.name.Get();
            if(rewardItem.count > 1)
            {
                // A count above one prefixes the name, so three of an item read as 3 x followed by
                // its name.
                text = rewardItem.count + " x " + text;
            }
            this.itemName.text = text;
            // Grants one unit per count, and each unit goes into an existing item before a new
            // item is created.
            for(int i=0; i < rewardItem.count; ++i)
            {
                if(!description.ConsumeItem(MainController.instance.localPlayer))
                {
                    MainController.instance.localPlayer.AddItem(description.CreateItem());
                }
            }
            this.menuBase.Activate();
            
            if(this.soundEffect != null)
            {
                NGUITools.PlaySound(this.soundEffect);
            }
        }
    }
}

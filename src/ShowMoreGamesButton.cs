/*
 * On click, logs the screen, builds the more-games ads from one fixed ad config group and shows
 * the first available ad.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowMoreGamesButton : MonoBehaviour
{
    void OnClick()
    {
        AnalyticsManager.LogScreen("MoreGames Screen");
        AdConfigGroupDescription group = DescriptionDatabase.FindDescription<AdConfigGroupDescription>(10004);
        if(group != null)
        {
            List<MoreGamesAd> ads = group.CreateMoreGamesAds();
            if(ads != null)
            {
                // Stops at the first available ad, so at most one is shown, and none is shown when
                // no ad is available.
                foreach(MoreGamesAd ad in ads)
                {
                    if(ad.IsAvailable())
                    {
                        ad.Show();
                        break;
                    }
                }
            }
        }
    }
}

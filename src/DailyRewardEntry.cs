/*
 * Defines a daily reward description holding a coin amount read from XML, plus an entry that
 * labels the reward's coins and day and claims it on click when it is today's reward.
 */
using UnityEngine;
using System.Xml;

public class DailyRewardDescription : Description {

	public int coins;
	
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		// A missing coins element gives 0.
		coins = ParseIntFromChildXmlElement(element, "coins", 0);
	}
}

public class DailyRewardEntry : MenuElement {
	
	public UILabel coinLabel;
    public UILabel dayLabel;
	
	public DailyRewardDescription dailyRewardDescription;
	
	public int daysFromToday;
	
	public override void Start()
	{
		base.Start();
        
        coinLabel.text = dailyRewardDescription.coins.ToString();
		if (dayLabel != null) {
            // Day labels count from today as day 1: a daysFromToday of 2 shows count 3, while 1
            // shows Tomorrow.
            if (daysFromToday == 1) {
                dayLabel.text = Localization.instance.Get("Tomorrow"); 
            } else {
                Utils.LocalizationUtils.SetReplacementText("count", (daysFromToday + 1).ToString());
                dayLabel.text = Utils.LocalizationUtils.Get("Day"); 
            }
        }
	}
    
    public DailyRewardMenu dailyRewardMenu
    {
        get {
            return menuBase as DailyRewardMenu;
        }
    }
	
	public void OnClick()
	{
        // Only today's entry claims, and after claiming it loads the main menu scene.
        if (daysFromToday == 0) {
		    dailyRewardMenu.TryToClaimDailyReward(dailyRewardDescription);
            MainController.instance.SetRootScene("scenes/MainMenuScene");
			
            AnalyticsManager.AddEventParam("DailyBonusId", dailyRewardDescription.id.ToString());
			AnalyticsManager.LogEvent("CollectDailyBonus");
		}
    }
}

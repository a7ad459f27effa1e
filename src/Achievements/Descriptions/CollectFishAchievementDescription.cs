namespace Achievements.Descriptions
{
    /// <summary>
    /// Fish collected over all runs; completeValue is the total.
    /// </summary>
    public class CollectFishAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new CollectFishAchievement(this, manager);
        }
    }
}

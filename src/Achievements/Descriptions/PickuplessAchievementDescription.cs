namespace Achievements.Descriptions
{
    /// <summary>
    /// A distance run without picking up a fish; completeValue is the distance.
    /// </summary>
    public class PickuplessAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new PickuplessAchievement(this, manager);
        }
    }
}

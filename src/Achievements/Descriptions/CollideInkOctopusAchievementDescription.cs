namespace Achievements.Descriptions
{
    /// <summary>
    /// Ink splatters taken over all runs; completeValue is the total.
    /// </summary>
    public class CollideInkOctopusAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new CollideInkOctopusAchievement(this, manager);
        }
    }
}

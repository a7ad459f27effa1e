namespace Achievements.Descriptions
{
    /// <summary>
    /// Runs finished; completeValue is the number.
    /// </summary>
    public class CompletedRunAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new CompletedRunAchievement(this, manager);
        }
    }
}

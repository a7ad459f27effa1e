namespace Achievements.Descriptions
{
    /// <summary>
    /// A height reached in a run; completeValue is the height.
    /// </summary>
    public class HeightAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new HeightAchievement(this, manager);
        }
    }
}

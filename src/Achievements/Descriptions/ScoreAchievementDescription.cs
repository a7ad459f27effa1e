namespace Achievements.Descriptions
{
    /// <summary>
    /// A score reached in one run; completeValue is the score.
    /// </summary>
    public class ScoreAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new ScoreAchievement(this, manager);
        }
    }
}

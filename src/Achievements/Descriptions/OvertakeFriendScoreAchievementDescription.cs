namespace Achievements.Descriptions
{
    /// <summary>
    /// Passing a friend's best score in a run.
    /// </summary>
    public class OvertakeFriendScoreAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new OvertakeFriendScoreAchievement(this, manager);
        }
    }
}

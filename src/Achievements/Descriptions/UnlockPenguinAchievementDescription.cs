namespace Achievements.Descriptions
{
    /// <summary>
    /// Penguins unlocked; completeValue is the number.
    /// </summary>
    public class UnlockPenguinAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new UnlockPenguinAchievement(this, manager);
        }
    }
}

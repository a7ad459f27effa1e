namespace Achievements.Descriptions
{
    /// <summary>
    /// Penguins saved over all runs; completeValue is the total.
    /// </summary>
    public class PenguinsSavedAchievementDescription : AchievementDescription
    {
        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new PenguinsSavedAchievement(this, manager);
        }
    }
}

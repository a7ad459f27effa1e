using System.Xml;

namespace Achievements.Descriptions
{
    /// <summary>
    /// One upgrade bought up to its last level; completeValue is the goal on the upgrade's progress
    /// scale.
    /// </summary>
    public class FullyUpgradeAchievementDescription : AchievementDescription
    {
        public int upgradeDescriptionId;

        public override void InitializeFromXml(XmlElement element)
        {
            base.InitializeFromXml(element);
            this.upgradeDescriptionId = ParseIntXmlAttribute(element, "upgradeDescriptionId");
        }

        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new FullyUpgradeAchievement(this, manager);
        }
    }
}

using System.Xml;

namespace Achievements.Descriptions
{
    /// <summary>
    /// Using a powerup: the one with powerupDescriptionId, or any whose description is of the type
    /// named by powerupDescriptionType (a full type name), if set.
    /// </summary>
    public class UsePowerupAchievementDescription : AchievementDescription
    {
        public int powerupDescriptionId;
        public string powerupDescriptionType;

        public override void InitializeFromXml(XmlElement element)
        {
            base.InitializeFromXml(element);
            this.powerupDescriptionId = ParseIntXmlAttribute(element, "powerupDescriptionId");
            this.powerupDescriptionType = ParseStringXmlAttribute(element, "powerupDescriptionType", null);
        }

        public override Achievement CreateAchievement(AchievementManager manager)
        {
            return new UserPowerupAchievement(this, manager);
        }
    }
}

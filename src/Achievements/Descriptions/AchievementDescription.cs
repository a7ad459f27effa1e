using System.Xml;
using Requirements;

namespace Achievements.Descriptions
{
    /// <summary>
    /// What an achievement asks for and how it is shown: texts are localisation keys, icons are
    /// sprite names. completeValue is the goal, 1 unless the XML sets it.
    /// </summary>
    public abstract class AchievementDescription : Description
    {
        public string title;
        public string achievedDescription;
        public string unachievedDescription;
        public string iconName;
        public string iconNameIncompleted;
        public int points;
        public float completeValue = 1f;
        private RequirementGroup requirements;

        public override void InitializeFromXml(XmlElement element)
        {
            base.InitializeFromXml(element);
            this.title = ParseStringFromChildXmlElement(element, "title");
            this.achievedDescription = ParseStringFromChildXmlElement(element, "achievedDescription");
            this.unachievedDescription = ParseStringFromChildXmlElement(element, "unachievedDescription");
            this.iconName = ParseStringFromChildXmlElement(element, "iconName");
            this.iconNameIncompleted = ParseStringFromChildXmlElement(element, "iconNameIncompleted");
            this.points = ParseIntXmlAttribute(element, "points");
            this.completeValue = ParseFloatXmlAttribute(element, "completeValue", this.completeValue);
            this.requirements = ParseRequirementGroupFromChildXmlElement(element, "requirements");
        }

        /// <summary>
        /// True without requirements; they are tested outside a run.
        /// </summary>
        public bool AreRequirementsSatisfied()
        {
            return this.requirements == null || this.requirements.IsSatisfied(null);
        }

        public abstract Achievement CreateAchievement(AchievementManager manager);
    }
}

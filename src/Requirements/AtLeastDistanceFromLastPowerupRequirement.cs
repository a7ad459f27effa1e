/*
 * Passes once the distance the level context reports since the last powerup reaches the XML
 * "distance" attribute; the comparison is inclusive, and the attribute defaults to 0.
 */
using System.Xml;

namespace Requirements
{
	public class AtLeastDistanceFromLastPowerupRequirement : Requirement
	{
		float distance;
		public AtLeastDistanceFromLastPowerupRequirement()
		{
		}

		#region implemented abstract members of Requirement
		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			distance = ParseFloatXmlAttribute( element, "distance", 0f );
		}
		
		public override bool IsSatisfied (LevelContext levelContext)
		{
			return levelContext.DistanceFromLastPowerup () >= distance;
		}
		#endregion
	}
}

/*
 * Passes when the level context's distance since the last mode end is at least a threshold, which
 * the constructor sets or the XML "distance" attribute supplies, defaulting to 0.
 */
using System.Xml;

namespace Requirements
{
	public class AtLeastDistanceFromLastModeEndRequirement : Requirement
	{
		float distance;

		public AtLeastDistanceFromLastModeEndRequirement( float distance )
		{
			this.distance = distance;
		}
		
		public AtLeastDistanceFromLastModeEndRequirement()
		{
		}

		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			distance = ParseFloatXmlAttribute( element, "distance", 0 );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			return levelContext.DistanceFromLastModeEnd() >= distance;
		}
	}
}

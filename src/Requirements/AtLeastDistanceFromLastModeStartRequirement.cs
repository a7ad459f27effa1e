/*
 * Passes when the level context's distance since the last mode start is at least a threshold,
 * taken from the constructor or from the XML "distance" attribute, which defaults to 0.
 */
using System.Xml;

namespace Requirements
{
	public class AtLeastDistanceFromLastModeStartRequirement : Requirement
	{
		float distance;

		public AtLeastDistanceFromLastModeStartRequirement( float distance )
		{
			this.distance = distance;
		}
		
		public AtLeastDistanceFromLastModeStartRequirement()
		{
		}

		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			distance = ParseFloatXmlAttribute( element, "distance", 0 );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			return levelContext.DistanceFromLastModeStart() >= distance;
		}
	}
}

/*
 * Passes once the context's totalTrackLength reaches the XML "distance" attribute, inclusive: with
 * distance 500, a length of 500 passes and 499.9 fails.
 */
using System.Xml;

namespace Requirements
{
	public class AtLeastDistanceRequirement : Requirement
	{
		float distance;
		
		public AtLeastDistanceRequirement()
		{
		}
		
		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			distance = ParseFloatXmlAttribute( element, "distance", 0 );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			return levelContext.totalTrackLength >= distance;
		}
	}
}

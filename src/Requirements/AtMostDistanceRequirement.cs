/*
 * Passes while totalTrackLength is strictly below the XML "distance"; at exactly 500 against a
 * distance of 500 this check fails while the at-least check passes.
 */
using System.Xml;

namespace Requirements
{
	public class AtMostDistanceRequirement : Requirement
	{
		float distance;

		public AtMostDistanceRequirement()
		{
		}

		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			distance = ParseFloatXmlAttribute( element, "distance", 0 );
		}

		public override bool IsSatisfied( LevelContext levelContext )
		{
			return levelContext.totalTrackLength < distance;
		}
	}
}

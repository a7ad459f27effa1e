/*
 * Passes unless the most recent track section carries the configured tag, which comes from the
 * constructor or the XML "tag" attribute; an empty history passes.
 */
using System.Xml;

namespace Requirements
{
	public class NotLastSectionWithTagRequirement : Requirement
	{
		string tag;
		
		public NotLastSectionWithTagRequirement( string tag )
		{
			this.tag = tag;
		}
			
		public NotLastSectionWithTagRequirement()
		{
		}
		
		public override void InitializeFromXml( XmlElement element )
		{
			tag = ParseStringXmlAttribute( element, "tag", null );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastSectionDescription == null || !lastSectionDescription.HasTag( tag );
		}
	}
}

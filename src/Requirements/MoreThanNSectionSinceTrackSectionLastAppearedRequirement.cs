/*
 * Passes when the level context counts at least nSection sections since a given track section
 * description last appeared, so sections=3 passes at a count of 3. The description comes from the
 * constructor or, from XML, from the "trackSectionDescriptionId" attribute, resolved on first use.
 */
using System.Xml;

namespace Requirements
{
	public class MoreThanNSectionSinceTrackSectionLastAppearedRequirement : Requirement
	{
		int nSection;
		int trackSectionDescriptionId;
		TrackSections.TrackSectionDescription _trackSectionDescription;
		
		public MoreThanNSectionSinceTrackSectionLastAppearedRequirement( int nSection, TrackSections.TrackSectionDescription trackSectionDescription )
		{
			this.nSection = nSection;
			_trackSectionDescription = trackSectionDescription;
		}
		
		public MoreThanNSectionSinceTrackSectionLastAppearedRequirement()
		{
		}
		
		/// <summary>
		/// Caches the database result; a null or non-track result from the as-cast leaves the field
		/// null, so the lookup repeats on each access.
		/// </summary>
		public TrackSections.TrackSectionDescription trackSectionDescription
		{
			get
			{
				if( _trackSectionDescription == null )
				{
					_trackSectionDescription = DescriptionDatabase.FindDescription( trackSectionDescriptionId ) as TrackSections.TrackSectionDescription;
				}
				return _trackSectionDescription;
			}
		}
		
		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			nSection = ParseIntXmlAttribute( element, "sections", 0 );
			trackSectionDescriptionId = ParseIntXmlAttribute( element, "trackSectionDescriptionId", 0 );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			return levelContext.GetTrackSectionCountSinceTrackSectionDescription( trackSectionDescription ) >= nSection;
		}
	}
}

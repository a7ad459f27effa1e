/*
 * Passes while the track section history is shorter than a count from the constructor or the XML
 * "sections" attribute: with 3, lengths 0, 1 and 2 pass and 3 fails.
 */
using UnityEngine;
using System.Xml;

namespace Requirements
{
	public class LessThanNSectionSinceStartRequirement : Requirement
	{
		private int nSection;

		public LessThanNSectionSinceStartRequirement(int nSection)
		{
			this.nSection = nSection;
		}

		public LessThanNSectionSinceStartRequirement ()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			this.nSection = ParseIntXmlAttribute( element, "sections", 0 );
		}
		public override bool IsSatisfied (LevelContext levelContext)
		{
			return levelContext.GetTrackSectionHistoryLength() < this.nSection;
		}
	}

}

using System.Xml;
using UnityEngine;

namespace Requirements
{
	///Checks that no active track section of the current main game has the tag.
	public class NoActiveTrackWithTagRequirement : Requirement
	{
		private string matchTag;
		
		public NoActiveTrackWithTagRequirement()
		{
		}

		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			matchTag = ParseStringXmlAttribute( element, "matchTag", null );
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			// Passes only when none of the main game's active track sections carries matchTag.
			return !levelContext.main.HasActiveTrackSectionWithTag( matchTag );
		}
	}
}

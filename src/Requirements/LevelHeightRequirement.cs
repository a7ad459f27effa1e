/*
 * Passes when the level height lies in the half-open range from lowerRange up to but excluding
 * upperRange: with 10 and 20, height 10 passes and 20 fails.
 */
using System.Xml;

namespace Requirements
{
	public class LevelHeightRequirement : Requirement
	{
		float lowerRange;
		float upperRange;
		
		public LevelHeightRequirement(float lowerRange, float upperRange)
		{
			this.lowerRange = lowerRange;
			this.upperRange = upperRange;
		}
		
		public LevelHeightRequirement()
		{
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			float levelHeight = levelContext.GetLevelHeight();
			return levelHeight >= lowerRange && levelHeight < upperRange;
		}
		
		public override void InitializeFromXml( XmlElement element )
		{
			base.InitializeFromXml( element );
			// A missing bound defaults to a float extreme, leaving that side open.
			lowerRange = ParseFloatXmlAttribute( element, "lowerRange", float.MinValue );
			upperRange = ParseFloatXmlAttribute( element, "upperRange", float.MaxValue );
		}
	}
}

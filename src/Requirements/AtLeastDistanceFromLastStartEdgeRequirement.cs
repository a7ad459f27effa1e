/*
 * Passes when the level context's distance since the last start edge is at least the threshold;
 * the constructor sets it, and InitializeFromXml replaces it with the "distance" attribute,
 * default 0.
 */
using System.Xml;

namespace Requirements
{
	public class AtLeastDistanceFromLastStartEdgeRequirement : Requirement
	{
		float distance;

		public AtLeastDistanceFromLastStartEdgeRequirement( float distance )
		{
			this.distance = distance;
		}

		#region implemented abstract members of Requirement
		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			distance = ParseFloatXmlAttribute( element, "distance", 0f );
		}

		public override bool IsSatisfied (LevelContext levelContext)
		{
			return levelContext.DistanceFromLastStartEdge() >= distance;
		}
		#endregion
	}
}

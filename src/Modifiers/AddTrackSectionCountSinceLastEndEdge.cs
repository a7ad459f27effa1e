/*
 * Adds the number of track sections since the previous end edge, times multiplyer, to the input: 4
 * sections with multiplyer 10 add 40. Without the attribute, multiplyer is 0 and the input is
 * returned unchanged.
 */
using UnityEngine;
using System.Xml;

namespace Modifiers
{
	public class AddTrackSectionCountSinceLastEndEdge : ValueModifier
	{
		public float multiplyer;

		public AddTrackSectionCountSinceLastEndEdge(Requirements.Requirement requirement, float multiplyer) : base (requirement)
		{
			this.multiplyer = multiplyer;
		}

		public AddTrackSectionCountSinceLastEndEdge() : base ()
		{
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.multiplyer = Description.ParseFloatXmlAttribute(element, "multiplyer", 0);
		}

		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return valueToModify + (levelContext.GetTrackSectionCountSincePreviousEndEdge() * this.multiplyer);
		}
	}
}

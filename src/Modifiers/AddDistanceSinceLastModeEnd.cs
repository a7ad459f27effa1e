/*
 * Adds the level context's distance since the last mode end, times multiplyer, to the input:
 * distance 120 with multiplyer 0.5 adds 60. Without the attribute, multiplyer is 0 and the input
 * passes through.
 */
using UnityEngine;
using System.Xml;

namespace Modifiers
{
	public class AddDistanceSinceLastModeEnd : ValueModifier
	{
		public float multiplyer;

		public AddDistanceSinceLastModeEnd(Requirements.Requirement requirement, float multiplyer) : base (requirement)
		{
			this.multiplyer = multiplyer;
		}

		public AddDistanceSinceLastModeEnd() : base ()
		{
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.multiplyer = Description.ParseFloatXmlAttribute(element, "multiplyer", 0);
		}

		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return valueToModify + (levelContext.DistanceFromLastModeEnd() * this.multiplyer);
		}
	}
}

/*
 * Replaces the input with the value attribute, ignoring both the input and the level context. A
 * missing attribute makes the result 0, while requirements are still read by the base class.
 */
using UnityEngine;
using System.Xml;

namespace Modifiers
{
	public class SetModifier : ValueModifier
	{
		private float setValue;
		
		public SetModifier(Requirements.Requirement requirement, float setValue) : base (requirement)
		{
			this.setValue = setValue;
		}
		
		public SetModifier() : base ()
		{
		}
		
		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.setValue = Description.ParseFloatXmlAttribute(element, "value", 0);
		}
		
		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return this.setValue;
		}
	}
}

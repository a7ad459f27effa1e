/*
 * Scales the input by the value attribute, so 4 with value 2.5 gives 10. A missing attribute
 * parses as 0, so such a modifier turns every input into 0.
 */
using UnityEngine;
using System.Xml;

namespace Modifiers
{
	public class Multiply : ValueModifier
	{
		private float multiplyValue;
		
		public Multiply(Requirements.Requirement requirement, float multiplyValue) : base (requirement)
		{
			this.multiplyValue = multiplyValue;
		}
		
		public Multiply() : base ()
		{
		}
		
		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.multiplyValue = Description.ParseFloatXmlAttribute(element, "value", 0);
		}
		
		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return valueToModify * this.multiplyValue;
		}
	}
}

/*
 * Value modifier that adds the value attribute to its input, so 5 with value 2 gives 7. A missing
 * attribute parses as 0 and leaves the input unchanged.
 */
using UnityEngine;
using System.Xml;

namespace Modifiers
{
	public class Add : ValueModifier
	{
		private float addValue;

		public Add(Requirements.Requirement requirement, float addValue) : base (requirement)
		{
			this.addValue = addValue;
		}

		public Add() : base ()
		{
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.addValue = Description.ParseFloatXmlAttribute(element, "value", 0);
		}

		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return valueToModify + this.addValue;
		}
	}
}

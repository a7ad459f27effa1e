/*
 * Abstract base for value modifiers: subclasses implement Apply. The optional requirement comes
 * from the constructor or a requirements child element, and none of the Apply overrides read it.
 * It is checked through IsRequirementSatisfied, which returns true when none is set.
 */
using UnityEngine;
using System.Xml;


namespace Modifiers
{
	public abstract class ValueModifier : Description
	{
		private Requirements.Requirement requirement;

		public abstract float Apply (float valueToModify, LevelContext levelContext);

		public ValueModifier(Requirements.Requirement requirement)
		{
			this.requirement = requirement;
		}

		public ValueModifier()
		{
		}

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			this.requirement = ParseRequirementGroupFromChildXmlElement(element, "requirements");
		}

		public bool IsRequirementSatisfied(LevelContext levelContext)
		{
			if (requirement != null)
				return requirement.IsSatisfied (levelContext);
			else
				return true;
		}
	}
}

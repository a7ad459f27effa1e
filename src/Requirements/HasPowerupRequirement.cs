/*
 * Passes when the player controller has an active powerup of a given Type, supplied directly or,
 * from XML, resolved by name from the "powerup" attribute through Type.GetType.
 */
using UnityEngine;
using System.Xml;
using System;

namespace Requirements
{
	public class HasPowerupRequirement : Requirement
	{
		Type powerupType;
		
		public HasPowerupRequirement(Type powerupType)
		{
			this.powerupType = powerupType;
		}
		
		public HasPowerupRequirement()
		{
		}
		
		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			string powerupTypeName = ParseStringXmlAttribute(element, "powerup", null);
			this.powerupType = Type.GetType(powerupTypeName);
		}
		
		public override bool IsSatisfied(LevelContext levelContext)
		{
			return levelContext.GetPlayerController().HasActivePowerupType(powerupType);
		}
	}
}

/*
 * Combines child requirements into one check joined by And or Or. Children come from the
 * constructor list, AddRequirement or nested XML elements, and IsSatisfied tests them in list
 * order, stopping at the first deciding result. ContainsRequirement searches children recursively
 * through nested groups.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Requirements
{
	public class RequirementGroup : Requirement
	{
		private List<Requirement> requirements;
		public RequirementGroupType type;
		public RequirementGroup( List< Requirement > requirements, RequirementGroupType type )
		{
			this.requirements = requirements;
			this.type = type;

			if( requirements == null )
			{
				this.requirements = new List<Requirement>();
			}
		}
		
		public RequirementGroup() : this( null, RequirementGroupType.And )
		{
		}
		
		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			// The current type is the default, so a missing or unrecognised attribute keeps And
			// from the parameterless constructor.
			type = ParseRequirementGroupTypeXmlAttribute( element, "type", type );
			
			foreach( XmlNode node in element )
			{
				XmlElement requirementElement = node as XmlElement;
				if( requirementElement != null )
				{
					// Each child element's name picks a type through XmlToTypeMappings;
					// non-element nodes and names yielding no Requirement are skipped, and new
					// children are appended.
					Requirement requirement = XmlToTypeMappings.CreateInstanceFromXmlName( requirementElement.Name ) as Requirement;
					if( requirement != null )
					{
						requirement.InitializeFromXml( requirementElement );
						requirements.Add( requirement );
					}
				}
			}
		}
		
		public void AddRequirement( Requirement requirement )
		{
			requirements.Add( requirement );
		}
		
		public override bool ContainsRequirement (Type requirementType)
		{
			// Only children are tested, not the group itself, so asking for RequirementGroup
			// matches only a nested group.
			foreach( Requirement requirement in requirements )
			{
				if( requirement.ContainsRequirement( requirementType ) )
				{
					return true;
				}
			}
			return false;
		}

		#region implemented abstract members of Requirement
		public override bool IsSatisfied (LevelContext levelContext)
		{
			// An empty And group passes, since no child can fail, while an empty Or group fails.
			if( type == RequirementGroupType.And )
			{
				foreach( Requirement requirement in requirements )
				{
					if( !requirement.IsSatisfied( levelContext ) )
					{
						return false;
					}
				}
				return true;
			}
			else if( type == RequirementGroupType.Or )
			{
				foreach( Requirement requirement in requirements )
				{
					if( requirement.IsSatisfied( levelContext ) )
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				//invalid type
				return true;
			}
		}
		#endregion

		public RequirementGroupType ParseRequirementGroupTypeXmlAttribute( XmlElement element, string attributeName, RequirementGroupType defaultGroupType = RequirementGroupType.And )
		{
			if( element.HasAttribute( attributeName ) )
			{
				string attributeValue = element.GetAttribute( attributeName ).ToLower();
				// Matching is case-insensitive, so "OR" selects Or; any other value returns the
				// default.
				if( attributeValue == "or" )
				{
					return RequirementGroupType.Or;
				}
			}
			return defaultGroupType;
		}
	}
}

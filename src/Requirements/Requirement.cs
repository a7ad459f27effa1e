/*
 * Base of all checks: subclasses implement IsSatisfied, and the base ContainsRequirement matches
 * only the exact runtime type, never a base class.
 */
using UnityEngine;
using System;

namespace Requirements
{
	public abstract class Requirement  : Description
	{
		public abstract bool IsSatisfied( LevelContext levelContext );

		public Requirement()
		{
		}
		
		public virtual bool ContainsRequirement( Type requirementType )
		{
			return this.GetType().Equals( requirementType );
		}
	}
}

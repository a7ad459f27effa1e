/*
 * Ignores its input and the level context and always returns 320.
 */
using UnityEngine;

namespace Modifiers
{
	public class SetTrackSectionWeightHighModifier : ValueModifier
	{	
		public SetTrackSectionWeightHighModifier() : base ()
		{
		}
		
		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return 320;
		}
	}
}

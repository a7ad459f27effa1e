/*
 * Ignores its input and the level context and always returns 400.
 */
using UnityEngine;

namespace Modifiers
{
	public class SetTrackSectionWeightVeryHighModifier : ValueModifier
	{	
		public SetTrackSectionWeightVeryHighModifier() : base ()
		{
		}
		
		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return 400;
		}
	}
}

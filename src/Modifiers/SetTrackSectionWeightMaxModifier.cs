/*
 * Always returns 1073741824, which is 2^30 and exactly representable as a float.
 */
using UnityEngine;

namespace Modifiers
{
	public class SetTrackSectionWeightMaxModifier : ValueModifier
	{	
		public SetTrackSectionWeightMaxModifier() : base ()
		{
		}
		
		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			return 1073741824;
		}
	}
}

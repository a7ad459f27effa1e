/*
 * Passes when the player is within a given horizontal radius of a transform.
 */
using UnityEngine;

namespace Requirements
{
	public class DistanceToPlayerRequirement : Requirement
	{
		float distanceSqr;

		Transform transform;
		
		public DistanceToPlayerRequirement( float distance, Transform transform )
		{
			this.distanceSqr = distance * distance;
			this.transform = transform;
		}

		public override bool IsSatisfied( LevelContext levelContext )
		{
			Vector3 distanceVector = levelContext.GetPlayerController().cachedTransform.position - transform.position;
			// Height is ignored and squares are compared: distance 5 stores 25, and offset (3, 10,
			// 4) gives 9 + 16 = 25, which passes.
			distanceVector.y = 0;
			
			return distanceVector.sqrMagnitude <= distanceSqr;
		}
	}
}

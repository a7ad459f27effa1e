/*
 * Passes when an active rocket powerup's end distance is within 40 of totalTrackLength on either
 * side: end 1000 and length 965 differ by 35 and pass; without a rocket it fails.
 */
using UnityEngine;

namespace Requirements
{
	public class RocketPowerupLandingSpotRequirement : Requirement
	{
		private float margin = 40f;
		
		public RocketPowerupLandingSpotRequirement()
		{
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			RocketPowerup rocketPowerup = levelContext.GetPlayerController().GetActivePowerup<RocketPowerup>();
			
			if( rocketPowerup != null )
			{
				return Mathf.Abs( rocketPowerup.GetEndDistance() - levelContext.totalTrackLength ) <= margin;
			}
			else
			{
				return false;
			}
		}
	}
}

/*
 * Shrinks the value while a LessIciclePowerup is active on the player. For example, percentLess 30
 * gives a factor of 0.7 and turns 100 into 70; otherwise the input is returned as is.
 */
using UnityEngine;

namespace Modifiers
{
	public class LessIciclePowerupModifier : ValueModifier
	{
		public LessIciclePowerupModifier() : base ()
		{
		}

		public override float Apply (float valueToModify, LevelContext levelContext)
		{
			LessIciclePowerup lessIciclePowerup = levelContext.GetPlayerController().GetActivePowerup<LessIciclePowerup>();
			if (lessIciclePowerup != null) {
				float multiplier = 1.0f - (0.01f * lessIciclePowerup.lessIciclePowerupDescription.percentLess);
				return valueToModify * multiplier;
			}
			return valueToModify;
		}
	}
}

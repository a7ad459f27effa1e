/*
 * Active component for the fewer-icicles powerup. Its property casts the description with as, so
 * it yields null for any other description type.
 */
using Powerups;
using UnityEngine;

public class LessIciclePowerup : ActivePowerup
{
	public LessIciclePowerupDescription lessIciclePowerupDescription
	{
		get
		{
			return this.powerupDescription as LessIciclePowerupDescription;
		}
	}
}

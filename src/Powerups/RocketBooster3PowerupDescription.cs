/*
 * Booster variant with a distance and a cost of 1000, the largest of the three.
 */
namespace Powerups
{
	public class RocketBooster3PowerupDescription : RocketBoosterPowerupDescription
	{
		public RocketBooster3PowerupDescription(int id) : base(id, "PowerupRocket1000Name", "rocketbooster3", 1000, 1000)
		{
		}
	}
}

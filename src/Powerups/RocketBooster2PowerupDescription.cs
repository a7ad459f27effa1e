/*
 * Booster variant with a distance and a cost of 500.
 */
namespace Powerups
{
	public class RocketBooster2PowerupDescription : RocketBoosterPowerupDescription
	{
		public RocketBooster2PowerupDescription(int id) : base(id, "PowerupRocket500Name", "rocketbooster2", 500, 500)
		{
		}
	}
}

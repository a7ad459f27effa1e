/*
 * Booster that rockets the player 300 distance units and costs 300.
 */
namespace Powerups
{
	public class RocketBooster1PowerupDescription : RocketBoosterPowerupDescription
	{
		public RocketBooster1PowerupDescription(int id) : base(id, "PowerupRocket300Name", "rocketbooster1", 300, 300)
		{
		}
	}
}

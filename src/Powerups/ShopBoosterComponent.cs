/*
 * Holds a shop booster's description text; a description that has one is what makes it available
 * in shop.
 */
namespace Powerups
{
	public class ShopBoosterComponent
	{
		public string description;

		public ShopBoosterComponent(string description)
		{
			this.description = description;
		}
	}
}

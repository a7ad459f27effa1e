namespace Upgrades.Descriptions
{
	/// <summary>
	/// What an upgrade level changes; each kind is an element inside the level's XML, named after
	/// its class.
	/// </summary>
	public abstract class UpgradeComponent : Description
	{
	}
}

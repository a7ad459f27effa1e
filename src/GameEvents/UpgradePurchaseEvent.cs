/*
 * Passes the bought upgrade to this type's listeners through the dispatcher; nothing is built or
 * sent while no listener is registered.
 */
namespace GameEvents
{
	/// <summary>
	/// Sent when an upgrade level is bought.
	/// </summary>
	public class UpgradePurchaseEvent : GameEvent
	{
		public Upgrades.Upgrade upgrade;

		public UpgradePurchaseEvent(Upgrades.Upgrade upgrade)
		{
			this.upgrade = upgrade;
		}

		public static void Dispatch(EventDispatcher dispatcher, Upgrades.Upgrade upgrade)
		{
			if (dispatcher.HasEventListeners<UpgradePurchaseEvent>())
			{
				dispatcher.DispatchEvent<UpgradePurchaseEvent>(new UpgradePurchaseEvent(upgrade));
			}
		}
	}
}

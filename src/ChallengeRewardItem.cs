/// <summary>
/// A number of one item, given as a challenge reward or out of a mystery box.
/// </summary>
public class ChallengeRewardItem
{
	public Description itemDescription;
	public int count;

	public ChallengeRewardItem(Description itemDescription, int count)
	{
		this.itemDescription = itemDescription;
		this.count = count;
	}

	/// <summary>
	/// Gives the player count of the item: applied at once when the description consumes it,
	/// otherwise added to the inventory.
	/// </summary>
	public void AddTo(LocalPlayer localPlayer)
	{
		for (int i = 0; i < this.count; i++)
		{
			if (!this.itemDescription.ConsumeItem(localPlayer))
			{
				localPlayer.AddItem(this.itemDescription.CreateItem());
			}
		}
	}
}

using System.Collections.Generic;

/// <summary>
/// Finds the registered clothing by penguin and gives the player the default pieces.
/// </summary>
public static class ClothingItemDatabase
{
	public static List<ClothingItemDescription> GetClothingItemDescriptionsForPenguin(int penguinId)
	{
		List<ClothingItemDescription> result = new List<ClothingItemDescription>();
		foreach (ClothingItemDescription description in DescriptionDatabase.FindDescriptions<ClothingItemDescription>())
		{
			if (description.penguinId == penguinId)
			{
				result.Add(description);
			}
		}
		return result;
	}

	/// <summary>
	/// Adds each default piece the player does not own yet, worn.
	/// </summary>
	public static void EnsureDefaultItems(LocalPlayer localPlayer)
	{
		foreach (ClothingItemDescription description in DescriptionDatabase.FindDescriptions<ClothingItemDescription>())
		{
			if (description.isDefault && !localPlayer.OwnsItem(description))
			{
				Item.BaseItem item = description.CreateItem();
				localPlayer.AddItem(item);
				localPlayer.AddUsedItem(item);
			}
		}
	}
}

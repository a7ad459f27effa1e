/*
 * Keeps the promo codes the player has claimed and saves them as a count followed by each code.
 * ReadSaveData appends to the list it already holds.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The promo codes the player has claimed, saved with the item.
/// </summary>
public class PromoCodesItem : Item.BaseItem
{
	private List<string> codes = new List<string>();

	public PromoCodesItem(Description description) : base(description)
	{
	}

	public bool IsCodeClaimed(string code)
	{
		// The match is exact, so a code differing only in case counts as unclaimed.
		return this.codes.Contains(code);
	}

	public void AddCode(string code)
	{
		this.codes.Add(code);
	}

	public override void WriteSaveData(BinaryWriter writer)
	{
		writer.Write(this.codes.Count);
		foreach(string code in this.codes)
		{
			writer.Write(code);
		}
	}

	public override void ReadSaveData(BinaryReader reader)
	{
		// The count must come first because WriteSaveData writes it before the codes.
		int count = reader.ReadInt32();
		for(int i = 0; i < count; i++)
		{
			this.codes.Add(reader.ReadString());
		}
	}
}

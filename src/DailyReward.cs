using System;
using System.IO;

/// <summary>
/// The daily bonus: whether today's is claimed and how many days in a row were claimed before
/// today.
/// </summary>
public class DailyReward : Savable
{
	public bool claimed;
	public int consecutiveClaimDays;

	/// <summary>
	/// The calendar day that claimed refers to.
	/// </summary>
	private DateTime day = DateTime.MinValue;

	/// <summary>
	/// On a new day the streak grows if the day before was claimed, else starts again.
	/// </summary>
	public void Update()
	{
		DateTime today = DateTime.Now.Date;
		if (today != this.day)
		{
			if (this.claimed && this.day == today.AddDays(-1))
			{
				this.consecutiveClaimDays++;
			}
			else
			{
				this.consecutiveClaimDays = 0;
			}
			this.claimed = false;
			this.day = today;
		}
	}

	/// <summary>
	/// False when today's bonus is already claimed; the caller pays it.
	/// </summary>
	public bool Claim()
	{
		if (this.claimed)
		{
			return false;
		}
		this.claimed = true;
		return true;
	}

	public void WriteSaveData(BinaryWriter writer)
	{
		writer.Write(this.claimed);
		writer.Write(this.consecutiveClaimDays);
		writer.Write(this.day.Ticks);
	}

	public void ReadSaveData(BinaryReader reader)
	{
		this.claimed = reader.ReadBoolean();
		this.consecutiveClaimDays = reader.ReadInt32();
		this.day = new DateTime(reader.ReadInt64());
	}
}

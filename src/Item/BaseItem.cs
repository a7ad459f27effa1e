using System.IO;

namespace Item
{
	/// <summary>
	/// Something the player owns, made from its description; items with state of their own save it
	/// in WriteSaveData.
	/// </summary>
	public class BaseItem
	{
		public Description description;

		public BaseItem(Description description)
		{
			this.description = description;
		}

		public virtual void WriteSaveData(BinaryWriter writer)
		{
		}

		public virtual void ReadSaveData(BinaryReader reader)
		{
		}
	}
}

using System.IO;
using Item;

namespace Utils
{
	/// <summary>
	/// Writes and reads descriptions by id and items by id with their own data.
	/// </summary>
	public static class BinarySaveUtils
	{
		/// <summary>
		/// The version of the save being read, taken from its header.
		/// </summary>
		public static int currentReadVersion = GameConstants.SAVE_VERSION;

		/// <summary>
		/// A null description is written as id 0.
		/// </summary>
		public static void WriteDescription(Description description, BinaryWriter writer)
		{
			writer.Write(description != null ? description.id : 0);
		}

		/// <summary>
		/// Null for id 0 or an id no longer registered.
		/// </summary>
		public static Description ReadDescription(BinaryReader reader)
		{
			int id = reader.ReadInt32();
			return id != 0 ? DescriptionDatabase.FindDescription(id) : null;
		}

		/// <summary>
		/// The description id, then the item's own data prefixed by its length, so an item whose
		/// description is gone can be skipped.
		/// </summary>
		public static void WriteItem(BaseItem item, BinaryWriter writer)
		{
			MemoryStream stream = new MemoryStream();
			item.WriteSaveData(new BinaryWriter(stream));
			WriteDescription(item.description, writer);
			writer.Write((int)stream.Length);
			writer.Write(stream.ToArray());
		}

		/// <summary>
		/// Null when the item's description is no longer registered.
		/// </summary>
		public static BaseItem ReadItem(BinaryReader reader)
		{
			Description description = ReadDescription(reader);
			byte[] data = reader.ReadBytes(reader.ReadInt32());
			if (description == null)
			{
				return null;
			}
			BaseItem item = description.CreateItem();
			item.ReadSaveData(new BinaryReader(new MemoryStream(data)));
			return item;
		}
	}
}

using System.IO;

/// <summary>
/// State written to and read back from the save file, in the same order.
/// </summary>
public interface Savable
{
	void WriteSaveData(BinaryWriter writer);

	void ReadSaveData(BinaryReader reader);
}

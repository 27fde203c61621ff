/// <summary>
/// Saved data that reads and writes itself as an XML file.
/// </summary>
public interface IXmlSerialization
{
	void WriteFile(string path);

	void ReadFile(string path);
}

/// <summary>
/// An object that saves its state and restores it from saved data.
/// </summary>
public interface ISerializableObject
{
	void Save();

	void Restore(IXmlSerialization settings);
}

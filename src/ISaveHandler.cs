/// <summary>
/// An asset that writes its values to a file and reads them back.
/// </summary>
public interface ISaveHandler
{
    void Save();
    void Load();
}

using System.IO;
using UnityEngine;

/// <summary>
/// Writes and reads JsonUtility JSON files in Application.persistentDataPath. With no file yet,
/// loading leaves the values as they are.
/// </summary>
public static class SaveUtils
{
    /// <summary>
    /// JsonUtility does not take an array as the whole document, so arrays are wrapped.
    /// </summary>
    [System.Serializable]
    private class ArrayWrapper<T>
    {
        public T[] items;
    }

    private static string FilePath(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    public static void SaveToJson<T>(T item, string file)
    {
        File.WriteAllText(FilePath(file), JsonUtility.ToJson(item));
    }

    public static void LoadFromJson<T>(T item, string file)
    {
        if (File.Exists(FilePath(file)))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath(file)), item);
        }
    }

    public static void SaveArrayToJson<T>(T[] array, string file)
    {
        SaveToJson(new ArrayWrapper<T> { items = array }, file);
    }

    /// <summary>
    /// Gives back the array it was given when there is no file yet.
    /// </summary>
    public static T[] LoadArrayFromJson<T>(T[] array, string file)
    {
        if (File.Exists(FilePath(file)))
        {
            return JsonUtility.FromJson<ArrayWrapper<T>>(File.ReadAllText(FilePath(file))).items;
        }
        return array;
    }
}

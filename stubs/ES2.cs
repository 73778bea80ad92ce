// Stand-in for Easy Save 2 (ES2), the asset-store save library: a small working replacement.
// Each id "file?savelocation=...&tag=NAME" stores its value under NAME in one JSON file in the
// folder named by the environment variable GAME_SAVE_DIR (default: "saves" under the working
// directory). A folder with no file has no tags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
    public static bool Exists(string id)
    {
        return Read(id).ContainsKey(Tag(id));
    }

    public static T Load<T>(string id)
    {
        return Read(id)[Tag(id)].Deserialize<T>();
    }

    public static T[] LoadArray<T>(string id)
    {
        return Load<T[]>(id);
    }

    public static T[,] Load2DArray<T>(string id)
    {
        T[][] rows = Load<T[][]>(id);
        T[,] result = new T[rows.Length, rows.Length == 0 ? 0 : rows[0].Length];
        for (int i = 0; i < rows.Length; i++)
            for (int j = 0; j < rows[i].Length; j++)
                result[i, j] = rows[i][j];
        return result;
    }

    public static void Save<T>(T value, string id)
    {
        Write(id, JsonSerializer.SerializeToElement(value));
    }

    public static void Save<T>(T[] value, string id)
    {
        Write(id, JsonSerializer.SerializeToElement(value));
    }

    public static void Save<T>(T[,] value, string id)
    {
        T[][] rows = new T[value.GetLength(0)][];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = new T[value.GetLength(1)];
            for (int j = 0; j < rows[i].Length; j++)
                rows[i][j] = value[i, j];
        }
        Write(id, JsonSerializer.SerializeToElement(rows));
    }

    private static string Tag(string id)
    {
        int at = id.IndexOf("tag=", StringComparison.Ordinal);
        return at < 0 ? id : id.Substring(at + 4);
    }

    /// <summary>
    /// Whatever savelocation the id gives is never read: the value always goes to a file in this
    /// folder. Easy Save 2 can also keep it in PlayerPrefs or in memory when the id asks for that.
    /// </summary>
    private static string PathOf(string id)
    {
        string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (string.IsNullOrEmpty(folder))
            folder = Path.Combine(Directory.GetCurrentDirectory(), "saves");
        int q = id.IndexOf('?');
        return Path.Combine(folder, q < 0 ? "save.txt" : id.Substring(0, q));
    }

    private static Dictionary<string, JsonElement> Read(string id)
    {
        string file = PathOf(id);
        if (!File.Exists(file))
            return new Dictionary<string, JsonElement>();
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file));
    }

    private static void Write(string id, JsonElement value)
    {
        Dictionary<string, JsonElement> all = Read(id);
        all[Tag(id)] = value;
        string file = PathOf(id);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, JsonSerializer.Serialize(all));
    }
}
